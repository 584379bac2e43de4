/*
 * Shows two price totals from EwpsAndGuessViewModel on a portrait-only activity and offers two
 * ways out. OnViewModelSet wires everything once the view model exists: the layout, the nav bar,
 * the two price bindings, the fonts, and the menu built from the view model's checkout-failed
 * components. The large back label opens the main shopping list view model. The hardware back
 * button runs the view model's GoCheckout command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Shared;
using Android.Graphics;
namespace com.mivalin.android.core
{
    [Activity(Label = "EwpsAndGuessView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EwpsAndGuessView : MenuableActivity<EwpsAndGuessViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.ewpsAndGuess_root_view);
            setNavBar();
            bindTotals();
            overrideFonts(false);
            navBackLargeTv = FindViewById<TextView>(Resource.Id.navBackLargeTv);

            // Tapping the large back label shows the default MainViewModel request and then
            // finishes this activity, so it is removed from the back stack.
            navBackLargeTv.SetOnClickListener(new ButtonOnClickListener(returnToShoppingList));
            TextView addItemTv = FindViewById<TextView>(Resource.Id.addItemTv);
            TextView textView2 = FindViewById<TextView>(Resource.Id.textView2);
            ILocalizationUtil localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            // Only textView2 is switched to the bold font named by the localization service, and
            // the font is loaded from the app's assets.
            textView2.Typeface = Typeface.CreateFromAsset(Assets, localizationUtil.GetBoldFontName());
            HandleMenu(ViewModel.checkoutFailedComponnets);
        }
        private TextView navBackLargeTv;
        private void returnToShoppingList()
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());
            Finish();
        }
        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called, so the default back navigation is replaced by the
            // GoCheckout command followed by Finish.
            ViewModel.GoCheckout.Execute();
            Finish();
        }
        protected override void OnDestroy()
        {
           base.OnDestroy();
        }

      
        /// <summary>
        /// Binds each total text view's Text to a view-model price: the VAT-included view follows
        /// Price and the VAT-excluded view follows TotalGrossPrice. Each binding set is applied at
        /// once, so the views refresh whenever those properties raise change notifications.
        /// </summary>
        private void bindTotals()
        {
            CurrencyTextView totalVatIncludedTv = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
          
                                    
            this.CreateBindingSet<EwpsAndGuessView, EwpsAndGuessViewModel>().Bind(totalVatIncludedTv).For(rc => rc.Text).To(vm => vm.Price).Apply();
            
            CurrencyTextView totalVatExcludedTv = FindViewById<CurrencyTextView>(Resource.Id.totalVatExcludedTextView);
          
                                    
            this.CreateBindingSet<EwpsAndGuessView, EwpsAndGuessViewModel>().Bind(totalVatExcludedTv).For(rc => rc.Text).To(vm => vm.TotalGrossPrice).Apply();
        }

    }
}
