/*
 * Runs a screen that guides the user through verifying carts one at a time. It shows a
 * three-column grid of cart icons and an instruction line naming the next cart. The activity's
 * NumberOfCartsValidated and the adapter's CartsValidates are both bound to
 * scanWaveModelInspector.CartsValidated. Each change therefore rewrites the instruction and
 * redraws the grid, with validated carts at full opacity and the rest dimmed. Back opens the
 * checkout screen and finishes this one.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Content;
using Android.Text;

namespace com.mivalin.android.core
{
    [Activity(Label = "VerifyMultipleCartsView",ScreenOrientation = ScreenOrientation.Portrait)]
    public partial class VerifyMultipleCartsView : MenuableActivity<VerifyMultipleCartsViewModel>
    {
        TextView placeCartTextView;
        Button continueButton;
        /// <summary>
        /// Binding target: the getter reads the view model, and the setter stores nothing, only
        /// rebuilding the button label and instruction text from the new count.
        /// </summary>
        public int NumberOfCartsValidated
        {
            get
            {
                return this.ViewModel.scanWaveModelInspector.CartsValidated;
            }
            set
            {
                // When the count reaches the last index, the button becomes "done". For example,
                // with 3 carts, value 2 prompts for the third cart and the text refers to "done".
                if (value == ViewModel.NumberOfCarts - 1)
                {
                    continueButton.Text = LanguageUtils.LocalizedString("done"); 
                }
                string text = LanguageUtils.LocalizedString("placeCartCode");
                string cartNumberStr = "";
                // Maps the zero-based count to an ordinal key for the next cart; values outside 0
                // to 5 fall to default and get no ordinal key.
                switch (value)
                {
                    case 0:
                        cartNumberStr = "first";
                        break;
                    case 1:
                        cartNumberStr = "second";
                        break;
                    case 2:
                        cartNumberStr = "third";
                        break;
                    case 3:
                        cartNumberStr = "forth";
                        break;
                    case 4:
                        cartNumberStr = "fifth";
                        break;
                    case 5:
                        cartNumberStr = "sixth";
                        break;
                    default:

                        break;
                }
                cartNumberStr = LanguageUtils.LocalizedString(cartNumberStr);
                // The localized template holds {cartNumber} and {button} placeholders. The ordinal
                // is wrapped in <b> so Html.FromHtml renders it bold, and {button} takes the
                // current button text, set just above.
                text = text.Replace("{cartNumber}", "<b>" + cartNumberStr + "</b>");
                text = text.Replace("{button}", continueButton.Text);
                placeCartTextView.TextFormatted = Android.Text.Html.FromHtml(text);
            }
        }
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            SetContentView(Resource.Layout.verifyMultipleCartsRootView);
            setNavBar();
            bindTotals();
                

            this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
            this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.navBarLayout));
            this.overrideFonts(true, this.FindViewById<Button>(Resource.Id.continueButton));


            HandleMenu(ViewModel.orderExistsComponnets);
            HandleRecylcerView();
            // Both views must be found before the binding below is applied, because applying it
            // can call the NumberOfCartsValidated setter, which uses them.
            continueButton = this.FindViewById<Button>(Resource.Id.continueButton);
            placeCartTextView = this.FindViewById<TextView>(Resource.Id.placeCartTextView);

            var set = this.CreateBindingSet<VerifyMultipleCartsView, VerifyMultipleCartsViewModel>();
            set.Bind(this).For(ni => ni.NumberOfCartsValidated).To(vm => vm.scanWaveModelInspector.CartsValidated);
            set.Apply();
           
        
        }

        private void HandleRecylcerView()
        {
            RecyclerView cartsRecyclerView = this.FindViewById<RecyclerView>(Resource.Id.cartsRecyclerView);
            VerifyMultipleCartsRecyclerAdapter adapter = new VerifyMultipleCartsRecyclerAdapter(this);

            // Three cart icons per row.
            RecyclerView.LayoutManager layoutManager = new GridLayoutManager(this, 3);
            cartsRecyclerView.SetLayoutManager(layoutManager);
            cartsRecyclerView.HasFixedSize = true;
            cartsRecyclerView.SetAdapter(adapter);

        }

        /// <summary>
        /// Hides both VAT total views; nothing is bound here.
        /// </summary>
        private void bindTotals()
        {

            var totalVatIncludedTextView = this.FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            totalVatIncludedTextView.Visibility = ViewStates.Gone;
            var totalVatExcludedTextView = this.FindViewById<CurrencyTextView>(Resource.Id.totalVatExcludedTextView);
            totalVatExcludedTextView.Visibility = ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            var dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            // Shows the checkout view model and then finishes this activity, so it does not stay
            // on the back stack.
            dispatcher.ShowViewModel(MvxViewModelRequest<GoToCheckoutViewModel>.GetDefaultRequest());
            Finish();
        }   
    }


    #region VerifyMultipleCartsRecyclerAdapter class



    public class VerifyMultipleCartsRecyclerAdapter : RecyclerView.Adapter
    {
        WeakReference<Context> _weakContext = null;

        /// <summary>
        /// Every change redraws the whole grid through NotifyDataSetChanged.
        /// </summary>
        public int CartsValidates
        {
            get
            {
                return _cartsValidates;
            }
            set
            {
                _cartsValidates = value;
                this.NotifyDataSetChanged();
            }
        }
        int numberOfCarts = 0;
        /// <summary>
        /// Starts at -1 until the binding delivers a value; since no position is below -1, every
        /// cart draws dimmed.
        /// </summary>
        int _cartsValidates = -1;

        public VerifyMultipleCartsRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            var verifyMultipleCartsView = context as VerifyMultipleCartsView;
            // The context must be a VerifyMultipleCartsView; the cast gives null for any other
            // context, and the binding set is created on it.
            var set = verifyMultipleCartsView.CreateBindingSet<VerifyMultipleCartsRecyclerAdapter, VerifyMultipleCartsViewModel>();
            set.Bind(this).For(source => source.CartsValidates).To(vm => vm.scanWaveModelInspector.CartsValidated);
            set.Apply();
            // The cart count is read once here, so ItemCount does not follow later changes to
            // NumberOfCarts.
            this.numberOfCarts = verifyMultipleCartsView.ViewModel.NumberOfCarts;
        }

        public override int ItemCount
        {
            get
            {
                return this.numberOfCarts;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            VerifyMultipleCartsViewHolder verifyMultipleCartsViewHolder = holder as VerifyMultipleCartsViewHolder;
            // Positions below the validated count are opaque and the rest are at 0.2 alpha. For
            // example, CartsValidates 2 gives positions 0 and 1 full opacity and position 2 onward
            // dimmed.
            verifyMultipleCartsViewHolder.cartImageView.Alpha = position < this.CartsValidates ? 1 : 0.2f;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                                          .Inflate(Resource.Layout.multipleCartsCollectionViewRow, parent, false);
            return new VerifyMultipleCartsViewHolder(itemView);
        }
    }

    class VerifyMultipleCartsViewHolder : RecyclerView.ViewHolder
    {
        public ImageView cartImageView { get; set; }
        public VerifyMultipleCartsViewHolder(View itemView) : base(itemView)
        {
             cartImageView = itemView.FindViewById<ImageView>(Resource.Id.cartImageView);
            RelativeLayout mainPaymentPptionRelativeLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.mainPaymentOptionRelativeLayout);
        }
    }
    #endregion
}
