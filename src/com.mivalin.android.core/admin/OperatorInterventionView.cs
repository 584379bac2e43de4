/*
 * Operator screen listing interventions, with a search field whose text filters the list through
 * ViewModel.SearchString. The field's handlers are attached in OnResume and detached in OnPause,
 * so they are active only while the screen is in front. ShowPopup opens a dialog for one
 * intervention with its message and items, plus an approve button when approval is required.
 * Approving marks the row in the list and runs the intervention's command.
 */
using System;
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Views;
using Cirrious.MvvmCross.Views;
using Cirrious.CrossCore;
using Android.Widget;
using Android.App;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorInterventionView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorInterventionView: AdminMenuableActivity<OperatorInterventionViewModel>
    {
        private EditText searchView;
        /// <summary>
        /// Prevents stacked dialogs; set when ShowPopup opens one and cleared by the dialog's
        /// dismiss listener.
        /// </summary>
        public bool hasPopup;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.operator_interventions_list_root);
            setNavBar();

            overrideFonts(false);

            searchView = FindViewById<EditText>(Resource.Id.searchView);

            HandleMenu(ViewModel.adminComponents);
        }

        private void search(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Each text change pushes the whole current text to the view model.
            ViewModel.SearchString = e.Text.ToString();
        }

        protected override void OnPause()
        {
            base.OnPause();
            searchView.TextChanged -= search;
            searchView.EditorAction -= CloseKeyboardOnDonePressed;
        }

        protected override void OnResume()
        {
            base.OnResume();
            searchView.TextChanged += search;
            searchView.EditorAction += CloseKeyboardOnDonePressed;
        }

        public void ShowPopup(AdminInterventionViewHolder holder, int position)
        {
            // The position indexes the filtered list, so it must match the list as currently
            // filtered.
            InterventionItemWrapper intervention = ViewModel.FilteredInterventions[position];
            // Interventions without items get no dialog.
            if (hasPopup || intervention.items == null)
            {
                return;
            }
            hasPopup = true;
            var dialog = VersionCheck.CreateDialog(this);

            View dialogView = LayoutInflater.Inflate(Resource.Layout.intervention, null);
            EditText barcodeEditText = dialogView.FindViewById<EditText>(Resource.Id.BarcodeEditText);
            Button approveBtn = dialogView.FindViewById<Button>(Resource.Id.approveBtn);
            // Approve is hidden unless the result requires approval.
            if(!intervention.interventionResult.approvalRequired)
            {
                approveBtn.Visibility = ViewStates.Gone;
            }

            if (intervention.items != null)
            {
                var listview = dialogView.FindViewById<ListView>(Resource.Id.listView1);
                listview.Adapter = new InterventionAdapter(this, intervention.items);
            }

            var messageTextView = dialogView.FindViewById<TextView>(Resource.Id.interventionMessage);
            messageTextView.Text = intervention.message;

            approveBtn.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                // The row's icon and label switch to the approved state before the command runs.
                var button = holder.approveIntervention;
                var approveText = holder.aprrovedText;
                button.SetImageResource(Resource.Drawable.interventionApproved);
                approveText.Text = Resources.GetString(Resource.String.approved);

                intervention.InterventionSelectedCommand.Execute();
                dialog.Dismiss();

            }));

            var closeButton = dialogView.FindViewById<Button>(Resource.Id.closeBtn);
            closeButton.SetOnClickListener(new ButtonOnClickListener(() =>
            {                
                dialog.Dismiss();
            }));

            // Clearing the flag on dismiss covers both the approve and close buttons.
            var listener = new DialogOnDismissListener(() => { hasPopup = false; });
            dialog.SetOnDismissListener(listener);

            dialog.SetView(dialogView);
            dialogView.LayoutDirection = LayoutDirection.Rtl;
            // Touching outside does not close the dialog; only its two buttons do.
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            dialog.Show();
        }
    }
}
