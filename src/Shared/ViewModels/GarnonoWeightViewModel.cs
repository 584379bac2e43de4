/*
 * Records weight samples for the last scanned item. A weight is typed on the keypad or in a prompt
 * into the ItemWeight string. AddSample parses and checks it and posts an UnattachedSample, while
 * DeleteLastItem asks the server to remove the latest sample. Each reply is an ItemSampleResponse
 * stored in AppManager.instance.itemSampleResponse, from which updateView rebuilds the sample
 * count, last weight and description. AddSample shows the new last weight before the server
 * answers, and ReportError rolls that back on network errors.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Acr.UserDialogs;
using Android.Graphics;
using Android.OS;
using Android.Speech;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Json;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Timers;
using ZXing.Mobile;
using Cirrious.MvvmCross.Plugins.Messenger;
using Shared.MivaLin.Model;


namespace Shared
{
    public class GarnonoWeightViewModel : BaseViewModel
    {
        private string _itemDesc;
        /// <summary>
        /// Display value saved by AddSample just before its early update, so ReportError can put it
        /// back.
        /// </summary>
        private string lastPreviousItemWeight;
        private string _lastItemWeight;
        private string _itemWeight;
        private double _numberOfSamples;


        public override async void Start()
        {
            updateView();
            // Set directly, without a change notification. The keypad treats "0" as empty and
            // replaces it with the first key pressed.
            _itemWeight = "0";
            base.Start();
        }

        public void updateView()
        {
            base.InvokeOnMainThread(() =>
            {
                // Counts the samples in the stored response via a string: 3 samples give "3" and
                // then 3.0. No response or no samples gives 0.
                string numberOfSamplesString = (AppManager.instance.itemSampleResponse != null && AppManager.instance.itemSampleResponse.samples != null) ? AppManager.instance.itemSampleResponse.samples.Count.ToString() : "0";
                _numberOfSamples = double.Parse(numberOfSamplesString);
                var lastSample = (AppManager.instance.itemSampleResponse != null && AppManager.instance.itemSampleResponse.samples != null) ? AppManager.instance.itemSampleResponse.samples.LastOrDefault(): null;               
                // Shown without the "g" suffix that AddSample adds in its early update.
                _lastItemWeight = (lastSample != null) ? lastSample.weight.ToString() : "0";


                // Null when no response is stored.
                _itemDesc = (AppManager.instance.itemSampleResponse != null) ? AppManager.instance.itemSampleResponse.description : null;
                


                RaiseAllPropertiesChanged();
            });
        }

        public string ItemDesc
        {
            get { return _itemDesc; }
            set
            {
                _itemDesc = value;
                RaisePropertyChanged(() => ItemDesc);
            }
        }
        public string LastItemWeight
        {
            get { return _lastItemWeight; }
            set
            {
                _lastItemWeight = value;
                RaisePropertyChanged(() => LastItemWeight);
            }
        }

        public string ItemWeight
        {
            get { return _itemWeight; }
            set
            {
                _itemWeight = value;
                RaisePropertyChanged(() => ItemWeight);
            }
        }
        public double NumberOfSamples
        {
            get { return _numberOfSamples; }
            set
            {
                _numberOfSamples = value;
                RaisePropertyChanged(() => NumberOfSamples);
            }
        }

        public IMvxCommand AddManualWeight
        {
            set { }
            get
            {
                return new MvxCommand(async () =>
                {
                    // Asks for a decimal weight and passes the answer to HandleResult.
                    PromptResult result = await UserDialogs.Instance.PromptAsync(new PromptConfig()
                    {
                        Message = LanguageUtils.LocalizedString("enterWeight"),
                        InputType = InputType.DecimalNumber,
                        Title = LanguageUtils.LocalizedString("message"),
                        OkText = LanguageUtils.LocalizedString("approve"),
                        CancelText = LanguageUtils.LocalizedString("cancel")
                    });

                    HandleResult(result);
                });
            }
        }

        private void HandleResult(PromptResult promptResult)
        {
            // Cancel leaves everything as it is. OK stores the text with a "g" suffix, so "12.5"
            // becomes "12.5g", which AddSample strips again before parsing.
            if (promptResult.Ok)
            {
                ItemWeight = promptResult.Text + "g";
                AddSample();
            }
        }

        public void GoScan()
        {
            ShowViewModel<GarnonoScanViewModel>();
        }

        public IMvxCommand KeyPadClick
        {
            set { }
            get
            {
                // "C" resets the entry to "0". Any other key is appended, replacing a lone "0"
                // first, so "0", then "7", then "5" gives "75".
                return new MvxCommand<string>((param) =>
                {
                    if (param == "C")
                    {
                        ItemWeight = "0";
                    }
                    else
                    {
                        if (ItemWeight.Equals("0"))
                        {
                            ItemWeight = "";
                        }
                        ItemWeight = ItemWeight + param;
                    }
                    RaiseAllPropertiesChanged();
                });
            }
        }

        public IMvxCommand Add
        {
            set { }
            get
            {
                return new MvxCommand(AddSample);
            }
        }


        private async void AddSample()
        {
            double weight = 0;
            try
            {
                // Strips the unit and parses with the current culture, so "12.5g" gives 12.5. Text
                // that can't be parsed shows the illegal-weight popup and sends nothing.
                weight = double.Parse(_itemWeight.Replace("g", ""));

            }
            catch (Exception e)
            {
                Mvx.Error(e.Message);
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new SamplingIlleagelWeightSmartException(), this);
                return;
            }

            // A zero weight is refused with its own popup.
            if (weight == 0)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new SamplingNoWeightSmartException(), this);
                return;
            }

            // Keeps the old value and shows the new one at once; ReportError restores the old
            // value if the request fails with a network error.
            lastPreviousItemWeight = _lastItemWeight;
            _lastItemWeight = (weight).ToString() + "g";


            // The sample ties the weight to the last scanned value and the current sampler's id.
            var sample = new UnattachedSample(weight, AppManager.instance.LastScanned, AppManager.instance.sampler.id);

            // Once the server has given an item id, samples go to that item's URL; until then they
            // go to the generic add URL.
            if (AppManager.instance.itemSampleResponse != null && AppManager.instance.itemSampleResponse.itemId != null)
            {
                await GeneralAsyncLoad(Configuration.getAddSampleExistingItemFullURL(AppManager.instance.itemSampleResponse.itemId), sample, ProcessResponse);
            }
            else
            {
                await GeneralAsyncLoad(Configuration.getAddSampleFullURL(), sample, ProcessResponse);
            }

            // Runs after the request is awaited, clearing the entry for the next sample.
            ItemWeight = "0";
        }

        public IMvxCommand DeleteLast
        {
            set { }
            get
            {
                return new MvxCommand(DeleteLastItem);
            }
        }

        public async void DeleteLastItem()
        {
            // With no stored samples nothing is sent, and a popup reports SampleNotFound at error
            // level.
            if (AppManager.instance.itemSampleResponse == null || AppManager.instance.itemSampleResponse.samples == null || AppManager.instance.itemSampleResponse.samples.Count == 0)
            {
                var exception = new SmartException()
                {
                    code = SmartException.SampleNotFoundExcpetionCode,
                    level = ExceptionLevel.Error
                };

                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
            }

            else
            {
                // An existing item is addressed by its id alone; otherwise the last scanned value
                // is sent to identify the samples.
                if (AppManager.instance.itemSampleResponse != null && AppManager.instance.itemSampleResponse.itemId != null)
                {

                    await GeneralAsyncLoad(Configuration.getDeleteLastExistingItem(AppManager.instance.itemSampleResponse.itemId), ProcessResponse);
                }
                else
                {
                    await GeneralAsyncLoad(Configuration.getDeleteLastItem(), AppManager.instance.LastScanned, ProcessResponse);
                }

            }
        }

        /// <summary>
        /// Add and delete replies both replace the shared response, so updateView shows the
        /// server's current sample list.
        /// </summary>
        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            string responseString = Encoding.UTF8.GetString(byteContent);

            AppManager.instance.itemSampleResponse = ItemSampleResponse.toObj(responseString);
            updateView();
        }

        /// <summary>
        /// A network error undoes AddSample's early update of the last weight, with no change
        /// notification raised here. Every error is shown as a popup.
        /// </summary>
        public override void ReportError(SmartException exception)
        {
            if (exception.code == SmartException.NetworkExceptionCode)
            {
                _lastItemWeight = lastPreviousItemWeight;
            }

            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
        }


        public IMvxCommand GoItemWeight
        {
            set { }
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<GarnonoBoxItemViewModel>();
                });
            }
        }
    }
}
