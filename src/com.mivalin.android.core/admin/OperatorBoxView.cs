/*
 * Operator screen for one checkout box. Its buttons call view-model actions to reboot the scale,
 * reboot the waver and fetch the live weight, and the box camera image is bound to the view
 * model's LiveImage. Back always returns to the box list and closes this activity.
 */
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using System;
using Android.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Android.Content;
using Android.App;
using Android.OS;
using Android.Views.Animations;
using com.mivalin.android.core.tools;
using Android.Content.PM;
using Android.Support.V4.App;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorBoxView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorBoxView : AdminMenuableActivity<OperatorBoxViewModel>
    {
        Button rebootScaleBtn;
        ImageView getWeightBtn;
        SmartImageView image;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.operator_view_box_root);
            setNavBar();

            overrideFonts(false);

            rebootScaleBtn = FindViewById<Button>(Resource.Id.rebootWeightBtn);
            // The view-model method is passed directly as the click action.
            rebootScaleBtn.SetOnClickListener(new ButtonOnClickListener(ViewModel.RebootScale));

            getWeightBtn = FindViewById<ImageView>(Resource.Id.getWeightBtn);
            getWeightBtn.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                ViewModel.GetLiveWeight();
                // The localized "useAnimations" string must parse as a boolean ("true" or "false"
                // in any case), or Boolean.Parse throws.
                if (Boolean.Parse(LanguageUtils.LocalizedString("useAnimations")))
                {
                    // Start rotation animation
                    var anim = new RotateAnimation(0f, 360 * 3, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
                    // Three full turns (1080°) around the icon's center in one second at constant
                    // speed.
                    anim.Duration = 1000;
                    anim.Interpolator = new LinearInterpolator();

                    getWeightBtn.StartAnimation(anim);
                }
            }));

            var resetWaverButton = FindViewById<Button>(Resource.Id.resetWaverButton);
            resetWaverButton.SetOnClickListener(new ButtonOnClickListener(ViewModel.RebootWaver));

            image = FindViewById<SmartImageView>(Resource.Id.boxcamera);

            var set = this.CreateBindingSet<OperatorBoxView, OperatorBoxViewModel>();
            // Each change to LiveImage is pushed into the SmartImageView's RawImage; Apply
            // activates the binding.
            set.Bind(image).For(view => view.RawImage).To(vm => vm.LiveImage);
            set.Apply();

            HandleMenu(ViewModel.adminComponents);
        }

        protected override void Reload()
        {
            // Reload is forwarded to the view model.
            ViewModel.Reload();
        }

        public override void OnBackPressed()
        {
            var dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<OperatorBoxListViewModel>.GetDefaultRequest());
            Finish();
        }
    }
}
