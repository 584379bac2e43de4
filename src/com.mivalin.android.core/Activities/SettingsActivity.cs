/*
 * Settings screen where the user picks a server environment from a spinner, edits a proxy address
 * and saves. Once the view model is set, it builds the layout, nav bar, save button and spinner in
 * that order. The spinner's first selection comes from matching the stored server IP against
 * localized resource values. A touch flag tells user picks apart from programmatic selection, so
 * only a real tap runs a view-model command.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;
using static Android.OS.Build;
using static Android.Views.View;

namespace com.mivalin.android.core
{
    [Activity(Label = "SettingsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : BaseView<SettingsViewModel>, AdapterView.IOnItemSelectedListener, IOnTouchListener
    {
        /// <summary>
        /// Set by OnTouch and cleared by the first handled selection. This keeps SetSelection
        /// during setup, and any selection not preceded by a touch, from running a server command.
        /// </summary>
        bool userSelect;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // SetContentView must run before the setup calls below, since each of them looks up
            // views by id in this layout.
            SetContentView(Resource.Layout.settings);
            setNavBar();
            setSaveButton();
            setSpinner();
        }

        private void setSaveButton()
        {
            var button = FindViewById<Button>(Resource.Id.saveButton);
            button.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                // The save command runs first. The proxy text is then read at click time, not when
                // the button is set up, and handed to the view model.
                ViewModel.GoSave.Execute();
                var proxyEditText = FindViewById<EditText>(Resource.Id.proxyEditText);
                ViewModel.ChangeProxyServer(proxyEditText.Text);
            }));
        }

        private void setSpinner()
        {
            var spinner = FindViewById<Spinner>(Resource.Id.serverSpinner);
            spinner.OnItemSelectedListener = this;

            // The order of these names fixes the positions used by getSelected and OnItemSelected:
            // 0 production, 1 local, 2 qa, 3 uat.
            var serverNames = new List<string>();
            serverNames.Add(LanguageUtils.LocalizedString("production"));
            serverNames.Add(LanguageUtils.LocalizedString("local"));
            serverNames.Add(LanguageUtils.LocalizedString("qa"));
            serverNames.Add(LanguageUtils.LocalizedString("uat"));
            var dataAdapter = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, serverNames);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = dataAdapter;
            spinner.SetSelection(getSelected());

            spinner.SetOnTouchListener(this);
        }

        /// <summary>
        /// Maps the stored server IP back to a spinner position. For example, an IP equal to the
        /// QA_ServerIp string gives 2, and an IP matching none of the three known strings falls to
        /// 1, the local entry.
        /// </summary>
        private int getSelected()
        {
            int selected;
            var serverIp = AppManager.instance.settings.serverIP;
            if (serverIp == LanguageUtils.LocalizedString("serverIp"))
                selected = 0;
            else if (serverIp == LanguageUtils.LocalizedString("QA_ServerIp"))
                selected = 2;
            else if (serverIp == LanguageUtils.LocalizedString("UAT_IP"))
                selected = 3;
            else selected = 1;
            return selected;
        }

        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            // Ignores selections that did not follow a touch. It also clears the flag, so one
            // touch allows only one handled selection.
            if (!userSelect) return;
            userSelect = false;

            switch (position)
            {
                case 0:
                    ViewModel.Production.Execute();
                    break;
                case 1:
                    // For the local entry, the keyboard opens on the server IP field so the user
                    // can type an address, then the Blank command runs.
                    showKeyboard();
                    ViewModel.Blank.Execute();
                    break;
                case 2:
                    ViewModel.QA.Execute();
                    break;
                case 3:
                    ViewModel.UAT.Execute();
                    break;
                case 4:
                    ViewModel.Local.Execute();
                    break;
            }
        }

        private void showKeyboard()
        {
            EditText editText = FindViewById<EditText>(Resource.Id.serverIpEditText);
            editText.RequestFocus();
            var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            inputMethodManager.ShowSoftInput(editText, Android.Views.InputMethods.ShowFlags.Implicit);
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }

        /// <summary>
        /// Returning false leaves the touch unconsumed, so the spinner still opens its dropdown.
        /// Only the flag is set here.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            userSelect = true;
            return false;
        }
    }
}
