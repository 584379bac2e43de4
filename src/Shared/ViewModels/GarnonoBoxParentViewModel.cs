/*
 * Base view model for the box screens. Start calls the virtual updateView hook before base.Start
 * so subclasses can fill in the item description and weights. The three bound strings raise change
 * notifications, GoScan opens the scan screen, and GoWeight is left for subclasses to supply.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using com.mivalin.devices.api;

namespace Shared
{
    public class GarnonoBoxParentViewModel : BaseViewModel
    {
        /// <summary>
        /// Protected backing fields let subclasses set values inside updateView without raising
        /// change notifications.
        /// </summary>
        protected string _itemDesc;
        protected string _lastItemWeight;
        protected string _itemWeight;

        public override void Start()
        {
            // Runs before base.Start, so whatever the hook sets is in place before the base start
            // logic runs.
            updateView();
            base.Start();
        }

        /// <summary>
        /// Does nothing by default. Subclasses override it to fill the bound fields.
        /// </summary>
        public virtual void updateView()
        {
        }


        public string ItemDesc
        {
            get
            {
                return _itemDesc;
            }
            set
            {
                _itemDesc = value;
                RaisePropertyChanged(() => ItemDesc);
            }
        }
        public string LastItemWeight
        {
            get
            {
                return _lastItemWeight;
            }
            set
            {
                _lastItemWeight = value;
                RaisePropertyChanged(() => LastItemWeight);
            }
        }
        public string ItemWeight
        {
            get
            {
                return _itemWeight;
            }
            set
            {
                _itemWeight = value;
                RaisePropertyChanged(() => ItemWeight);
            }
        }

        public void GoScan()
        {
            ShowViewModel<GarnonoScanViewModel>();
        }

        /// <summary>
        /// A virtual auto-property with no default. It stays null unless a subclass or caller
        /// assigns a command.
        /// </summary>
        public virtual IMvxCommand GoWeight { get; set; }

    }
}
