/*
 * Renders the drawer menu: each MenuComponent in the list becomes a row inflated from its own
 * layout, with labels from LanguageUtils and live values from AppManager and the container. The
 * same object is the list's item-click listener, raising RowClicked with the tapped component. It
 * is also the language spinner's selection and touch listener, raising LanguageSelected with a
 * language code. A userSelect flag, set on touch and cleared when the spinner cell is built, stops
 * selections made in code from raising LanguageSelected.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using Shared;
using com.mivalin.android.core.tools;

namespace com.mivalin.android.core
{
    public class MenuListAdapter : BaseAdapter, AdapterView.IOnItemClickListener, AdapterView.IOnItemSelectedListener, View.IOnTouchListener
    {
        /// <summary>
        /// Picks which count and badge background generateDetailsCell shows.
        /// </summary>
        enum DetailsType
        {
            Intervention,
            Tasks
        }

        /// <summary>
        /// Raised from OnItemClick with the component at the tapped row; the activity subscribes in
        /// OnResume.
        /// </summary>
        public EventHandler<MenuComponent> RowClicked { get; set; }
        /// <summary>
        /// Raised with a language code, either "en" or the localized base short name, when the user
        /// picks a spinner entry.
        /// </summary>
        public EventHandler<String> LanguageSelected;

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so changes made to it show up after
        /// NotifyDataSetChanged.
        /// </summary>
        List<MenuComponent> componnentLists;
        LayoutInflater mInflater;

        /// <summary>
        /// Spinner labels: index 0 is always English, and index 1 exists only when LanguageUtils
        /// reports several languages.
        /// </summary>
        readonly List<string> languages = new List<string>();

        /// <summary>
        /// True only between a touch on the spinner and the next selection it delivers.
        /// </summary>
        bool userSelect;

        public MenuListAdapter(List<MenuComponent> componnents, Context context) : base()
        {
            languages.Add(LanguageUtils.LocalizedString("English"));
            if(LanguageUtils.HasManyLanguages())
            {
                languages.Add(LanguageUtils.LocalizedString("baseLanguageLong"));
            }

            componnentLists = componnents;
            mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            get
            {
                return componnentLists.Count;
            }
        }

        /// <summary>
        /// Java adapters need a Java object, so the enum value is wrapped.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            var contentType = componnentLists[position];
            return new JavaObjectWrapper<MenuComponent> { Obj = contentType };
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// convertView is never reused: each call inflates a new cell, so every refresh rebuilds
        /// labels and counts from current state. Components with no case return null.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Get the current item using the provided position param
            var contentType = componnentLists[position];
            View cellView = null;

            switch(contentType)
            {
                case MenuComponent.Transaction:
                    cellView = generateTransactionCell(parent);
                    break;
                case MenuComponent.Cart:
                    string key = AppConfiguration.Instance.allowMultipleCartsKey;
                    string configValue = AppConfiguration.Instance.GetConfigForKey(key);
                    // Boolean.Parse throws unless the config value is "true" or "false".
                    bool hasCarts = Boolean.Parse(configValue);
                    if(hasCarts)
                    {
                        cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("manageCarts"));
                    }
                    else
                    {
                        cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("scanCart"));
                    }
                    break;
                case MenuComponent.Items:
                    cellView = generateItemsCell(parent);
                    break;
                case MenuComponent.Language:
                    cellView = generateLanguageCell(parent);
                    break;
                case MenuComponent.Reset:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("resetOrder"));
                    break;
                case MenuComponent.NewOrder:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("startNewOrderText"));
                    break;
                case MenuComponent.PushOrder:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("pushOrder"));
                    break;
                case MenuComponent.History:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("myOrders"));
                    break;
                case MenuComponent.Feedback:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("feedback"));
                    break;
                case MenuComponent.Eula:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("termsAndConditions"));
                    break;
                case MenuComponent.Offline:
                    var asyncLoader = Cirrious.CrossCore.Mvx.Resolve<IAsyncLoader>();
                    // The label names the mode to switch to: when the resolved loader is an
                    // OfflineAsyncLoader, the localized switch-to text is followed by "online".
                    var isOffline = asyncLoader is OfflineAsyncLoader;
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("switchTo") + " " + (isOffline ? "online" : "offline"));
                    break;
                case MenuComponent.Separator:
                    cellView = generateSeparatorCell(parent);
                    break;
                case MenuComponent.AdminHeader:
                    cellView = generateAdminHeaderCell(parent);
                    break;
                case MenuComponent.AdminOrders:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("orders"));
                    break;
                case MenuComponent.AdminWaves:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("waves"));
                    break;
                case MenuComponent.AdminInterventions:
                    cellView = generateDetailsCell(parent, DetailsType.Intervention);
                    break;
                case MenuComponent.AdminTasks:
                    cellView = generateDetailsCell(parent, DetailsType.Tasks);
                    break;
                case MenuComponent.Sampling:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("sampling"));
                    break;
                case MenuComponent.AdminStoreSelection:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("adminStoreSelection"));
                    break;
                case MenuComponent.ChangeServer:
                    cellView = generateGeneralCell(parent, LanguageUtils.LocalizedString("changeServer"));
                    break;
            }

            return cellView;
        }

        View generateTransactionCell(ViewGroup parent)
        {
            var cell = mInflater.Inflate(Resource.Layout.menuTransactionCell, parent, false);
            var titleText = cell.FindViewById<TextView>(Resource.Id.titleTextView);

            // With no active order the title is left empty.
            if(AppManager.instance.activeOrder == null)
            {
                titleText.Text = "";
            }
            else
            {
                titleText.Text = LanguageUtils.LocalizedString("transactionNumber") + " " + AppManager.instance.activeOrder?.id;
            }

            return cell;
        }

        View generateGeneralCell(ViewGroup parent, string text)
        {
            var cell = mInflater.Inflate(Resource.Layout.menuCell, parent, false);
            var titleText = cell.FindViewById<TextView>(Resource.Id.titleTextView);
            titleText.Text = text;
            return cell;
        }

        /// <summary>
        /// Each view lookup is null-checked, so a layout without that view just skips it; the count
        /// comes from the active order's totalItems.
        /// </summary>
        View generateItemsCell(ViewGroup parent)
        {
            var cell = mInflater.Inflate(Resource.Layout.menuItemsCell, parent, false);
            if(cell == null)
            {
                return null;
            }

            var titleText = cell.FindViewById<TextView>(Resource.Id.titleTextView);

            if(titleText != null)
            {
                titleText.Text = LanguageUtils.LocalizedString("numberOfItems");
            }

            var numberOfitemsText = cell.FindViewById<TextView>(Resource.Id.numberOfItemsTextView);

            if(numberOfitemsText != null)
            {
                numberOfitemsText.Text = "" + AppManager.instance.activeOrder.totalItems;
            }

            return cell;
        }

        View generateLanguageCell(ViewGroup parent)
        {
            // Cleared before the spinner gets its listener and selection, so OnItemSelected
            // ignores the callback that SetSelection triggers.
            userSelect = false;

            var cell = mInflater.Inflate(Resource.Layout.menuLanguageCell, parent, false);

            var titleText = cell.FindViewById<TextView>(Resource.Id.titleTextView);
            var spinner = cell.FindViewById<Spinner>(Resource.Id.changeLanguageSpinner);

            titleText.Text = LanguageUtils.LocalizedString("language");

            // Every spinner created shares this list, so entries stay in the order the constructor
            // added them.
            var adapter = new ArrayAdapter<string>(Android.App.Application.Context, Resource.Layout.languageSpinnerLayout, languages);
            adapter.SetDropDownViewResource(Resource.Layout.language_spinner_row);
            spinner.OnItemSelectedListener = this;
            spinner.Adapter = adapter;
            // Preselects the entry for the current language.
            spinner.SetSelection(getSelected());
            // The touch listener only marks the next selection as made by the user.
            spinner.SetOnTouchListener(this);

            return cell;
        }

        View generateSeparatorCell(ViewGroup parent)
        {
            return mInflater.Inflate(Resource.Layout.menuSeparator, parent, false);
        }

        View generateAdminHeaderCell(ViewGroup parent)
        {
            var cell = mInflater.Inflate(Resource.Layout.menuAdminHeaderCell, parent, false);

            var operatorText = cell.FindViewById<TextView>(Resource.Id.titleTextView);
            operatorText.Text = LanguageUtils.LocalizedString("hello") + " " + AppManager.instance.settings.operatorName;

            var logoutbutton = cell.FindViewById<ImageView>(Resource.Id.adminLogOutButton);
            logoutbutton.SetOnClickListener(new ButtonOnClickListener(() => AdminCycleManager.SignOut()));

            // The attribute must hold a boxed bool, since the cast throws on null or any other
            // type. When it is true the logout button is hidden.
            var needsAdminObject = AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.NeedsAdminOnlyKey);
            var needsAdmin = (bool)needsAdminObject;
            if(needsAdmin)
            {
                logoutbutton.Visibility = ViewStates.Gone;
            }

            return cell;
        }

        /// <summary>
        /// Builds a row with a title and a number badge. A count of 0 leaves the badge text empty
        /// and passes 0 to SetBackgroundResource, which clears the background.
        /// </summary>
        View generateDetailsCell(ViewGroup parent, DetailsType type)
        {
            var cell = mInflater.Inflate(Resource.Layout.menuDetailsCell, parent, false);

            var titleText = cell.FindViewById<TextView>(Resource.Id.titleTextView);

            string title = "";
            int count = 0;
            int backgroundResource = 0;
            switch(type)
            {
                case DetailsType.Intervention:
                title = LanguageUtils.LocalizedString("interventions");

                    count = 0;
                    var orders = Cirrious.CrossCore.Mvx.Resolve<IOrderListModelInspector>();
                    // Sums intervention results over orders that are pending approval and have
                    // results: two such orders with 2 and 3 results give a badge of 5. Orders in
                    // other states add nothing.
                    foreach(var order in orders.Orders)
                    {
                        var status = order.GetFilterStatus();
                        if(order.interventionResults != null && status == OrderFilterStatus.PendingApproval)
                        {
                            count += order.interventionResults.Count;
                        }
                    }

                    if(count > 0)
                    {
                        backgroundResource = Resource.Drawable.menuDetailsBg;
                    }
                    break;

                case DetailsType.Tasks:
                    title = LanguageUtils.LocalizedString("tasks");

                    count = 1;
                    if (count > 0)
                    {
                        backgroundResource = Resource.Drawable.menuInterventionDetailsBg;
                    }
                    break;
            }

            titleText.Text = title;

            var detailsText = cell.FindViewById<TextView>(Resource.Id.detailsTextView);
            detailsText.Text = count > 0 ? "" + count : "";
            detailsText.SetBackgroundResource(backgroundResource);

            return cell;
        }

        #region language

        /// <summary>
        /// Maps the current long language name to a spinner index: 1 when it matches the second
        /// entry, otherwise 0.
        /// </summary>
        private int getSelected()
        {
            var result = 0;

            var lang = LanguageUtils.GetLongLanguage();

            if (lang == languages[0])
            {
                result = 0;
            }
            else if (lang == languages[1])
            {
                result = 1;
            }

            return result;
        }

        #endregion

        #region SelectItem

        /// <summary>
        /// Ignores selections that no touch came before, and clears the flag so only one selection
        /// is passed on per touch. The chosen label becomes a code: the base long name maps to its
        /// short name, and the English label maps to "en".
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            if (!userSelect)
                return;
            userSelect = false;
            var language = languages[position];

            if (language == LanguageUtils.LocalizedString("baseLanguageLong"))
            {
                language = LanguageUtils.LocalizedString("baseLanguageShort");
            }
            else if (language == languages[0])
            {
                language = "en";
            }

            LanguageSelected?.Invoke(this, language);
        }

        public void OnNothingSelected(AdapterView parent)
        {
        }

        #endregion

        #region Action

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            var content = componnentLists[position];
            RowClicked?.Invoke(this, content);
        }

        /// <summary>
        /// Returning false leaves the touch to the spinner's own handling, so the spinner still
        /// opens.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            userSelect = true;
            return false;
        }

        #endregion
    }
}
