/*
 * Fetches and records weights for the last scanned item. GetWeight asks the server for the current
 * weight of a barcode and stores it on AppManager.instance.LastScannedItem, and updateView renders
 * the average and latest weights as localized label text. The GoWeight command reads the weight
 * back out of that label and posts it as a sample with the current sampler id, so between the two
 * steps the weight lives only in the _itemWeight text.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Shared.MivaLin.Model;
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;

namespace Shared
{
    public class GarnonoBoxItemViewModel : GarnonoBoxParentViewModel
    {
        public override void updateView()
        {
            // The field updates and RaiseAllPropertiesChanged run on the UI thread; with no
            // LastScannedItem nothing changes.
            InvokeOnMainThread(() =>
            {
                if (AppManager.instance.LastScannedItem != null)
                {
                    var avgWeight = AppManager.instance.LastScannedItem.avgWeight;
                    _lastItemWeight = LanguageUtils.LocalizedString("currentWeight") + " - " + avgWeight;
                    _itemDesc = AppManager.instance.LastScannedItem.description.TrimEnd(' ');
                    var lastWeight = AppManager.instance.LastScannedItem.lastWeight;
                    // A missing lastWeight shows as 0, which AddSample then rejects with the
                    // no-weight popup.
                    _itemWeight = LanguageUtils.LocalizedString("newWeight") + " - " + (lastWeight ?? 0);
                    RaiseAllPropertiesChanged();
                }
            });
        }

        public override IMvxCommand GoWeight
        {
            // Each read creates a new command bound to AddSample; the setter forwards to the base.
            get { return new MvxCommand(AddSample); }
            set { base.GoWeight = value; }
        }

        private async void AddSample()
        {
            var unattachedSample = new UnattachedSample();

            try
            {
                var prefix = LanguageUtils.LocalizedString("newWeight") + " - ";
                // Strips the localized prefix that updateView added, so prefix + "412.5" parses to
                // 412.5 using the current culture. Text that fails to parse shows the
                // illegal-weight popup.
                var weightStr = _itemWeight.Replace(prefix, "");
                unattachedSample.weight = Double.Parse(weightStr);
            }
            catch (Exception e)
            {
                Mvx.Error(e.Message);

                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new SamplingIlleagelWeightSmartException(), this);
                return;
            }

            if (unattachedSample.weight == 0)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new SamplingNoWeightSmartException(), this);
                return;
            }

            _lastItemWeight = unattachedSample.weight + "g";
            unattachedSample.samplerId = AppManager.instance.sampler.id;

            // Awaited so ItemWeight is reset to "0" only after the request finishes.
            // ProcessResponse's updateView then replaces _lastItemWeight with the average weight
            // again.
            await this.GeneralAsyncLoad(Configuration.getAddSampleExistingItemFullURL(AppManager.instance.LastScannedItem.id), unattachedSample, ProcessResponse);

            ItemWeight = "0";
        }

        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            var str = System.Text.Encoding.UTF8.GetString(byteContent);
            AppManager.instance.itemSampleResponse = ItemSampleResponse.toObj(str);

            updateView();
        }

        public async Task<bool> GetWeight(string barcode)
        {
            return await this.GeneralAsyncLoad(Configuration.getWeightFromBoxFullURL(), barcode, ProcessGetWeightResponse);
        }
        private void ProcessGetWeightResponse(byte[] byteContent, bool silent)
        {
            var str = Encoding.UTF8.GetString(byteContent);
            // The body is parsed with the "en" culture, so a dot is the decimal separator whatever
            // the device locale.
            CultureInfo ci = new CultureInfo("en");
            AppManager.instance.LastScannedItem.lastWeight = Double.Parse(str, ci);


            updateView();
        }

    }
}
