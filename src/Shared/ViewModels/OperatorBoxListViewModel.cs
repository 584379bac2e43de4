/*
 * Loads the box list of the operator's selected store through two chained requests. load shows the
 * HUD and asks for the store's box count, and that reply widens the request timeout. It then
 * triggers the box-list request, whose result is assigned to Boxes on the main thread before the
 * HUD is hidden. Any failure hides the HUD through BaseReportError.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Cirrious.CrossCore;
using Newtonsoft.Json;
using System.Json;
using Shared.MivaLin.Model;

namespace Shared
{
    public class OperatorBoxListViewModel : AdminMenuViewModel
    {
        long storeId;
        private List<SmartBox> _boxes = new List<SmartBox>();
            
        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;

        public override void Start()
        {
            base.Start();
            selectedStoreActivityModelInspector = Mvx.Resolve<ISelectedStoreActivityModelInspector>();
            storeId = selectedStoreActivityModelInspector.StoreId;
            load();
        }

        public async void load() {
            Mvx.Resolve<IHud>().Show("");
            await GeneralAsyncLoad(Configuration.getNumberOfBoxesInStore(), storeId, WavesCountProcessResponse,true);
        }

        public List<SmartBox> Boxes
        {
            get { return _boxes; }
            set
            {
                _boxes = value;
                RaisePropertyChanged(() => Boxes);
            }
        }

        private void WavesCountProcessResponse(byte[] byteContent, bool silent)
        {
            string responseString = System.Text.Encoding.UTF8.GetString(byteContent);
            int wavesCount;
            try
            {
                // A count that can't be parsed falls back to 0, leaving the timeout unchanged.
                wavesCount = int.Parse(responseString);
            }
            catch
            {
                wavesCount = 0;
            }
            // Adds 5 per box to the timeout, so 4 boxes add 20. The sum builds on the current
            // value, so each load adds again.
            SecondsForTimeoutException = SecondsForTimeoutException + (wavesCount*5);

            // The box list is requested only after the count reply, so it runs with the widened
            // timeout.
            callToGetBoxesService();
        }

        private async void callToGetBoxesService()
        {
            await GeneralAsyncLoad(Configuration.getBoxListByStoreFullURL(), storeId, ProcessResponse, true);
        }

        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            string responseString = System.Text.Encoding.UTF8.GetString(byteContent);


            var list = JsonConvert.DeserializeObject<List<SmartBox>>(responseString);
            //we want to do it with the UI thread - so do it like that - in order to work with UI
            InvokeOnMainThread(() =>
            {
                _boxes = list;
                RaiseAllPropertiesChanged();
            });
           

   
            Mvx.Resolve<IHud>().Hide();



        }
        /// <summary>
        /// Hides the HUD shown by load before the base error handling, so a failed count or list
        /// request does not leave it showing.
        /// </summary>
        public override void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            Mvx.Resolve<IHud>().Hide();
            base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
        }

        /// <summary>
        /// Overridden with no subscriptions.
        /// </summary>
        public override void SubscribeMessenger()
        { }
    }
}
