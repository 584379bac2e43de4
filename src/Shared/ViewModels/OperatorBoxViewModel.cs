/*
 * Admin screen for one box. Init parses the box id from its navigation parameter. Start loads the
 * live weight and, if that load succeeds, the live image. Two commands send reboot requests for
 * the box. LiveWeight and LiveImage raise property changes so that bound views refresh.
 */
using System.Collections.Generic;
using System.Text;

namespace Shared
{
    public class OperatorBoxViewModel : AdminMenuViewModel
    {
        long boxId;
        byte[] _liveImage;
        string _liveWeight = "";

        public void Init(string boxId)
        {
            // long.Parse throws FormatException on a non-numeric id such as "abc"; Init has to run
            // before Start, because Start uses boxId.
            this.boxId = long.Parse(boxId);
        }

        public override void Start()
        {
            base.Start();
            GetLiveWeight();
        }

        public byte[] LiveImage
        {
            get { return _liveImage; }
            set
            {
                _liveImage = value;
                RaisePropertyChanged(() => LiveImage);
            }
        }

        public string LiveWeight
        {
            get { return _liveWeight; }
            set
            {
                _liveWeight = value;
                RaisePropertyChanged(() => LiveWeight);
            }
        }

        // the weight now on the box's scale, then a picture from its camera
        public async void GetLiveWeight()
        {
            // The image request runs only when the weight load returns true, and it runs silently;
            // the weight bytes are decoded as UTF-8 text.
            if (await GeneralAsyncLoad(Configuration.getWeightFromBoxFullURL(), boxId, (byteContent, silent) => LiveWeight = Encoding.UTF8.GetString(byteContent)))
                await GeneralAsyncLoad(Configuration.getImageFromBoxFullURL(), boxId, (byteContent, silent) => LiveImage = byteContent, true);
        }

        public async void RebootScale()
        {
            await GeneralAsyncLoad(Configuration.getResetBoxFullURL(), boxId, null);
        }

        public async void RebootWaver()
        {
            await GeneralAsyncLoad(Configuration.getRebootWaveFullUrl(), boxId, null);
        }

        // shows this box's screen again (after a language change), with its box id
        public void Reload()
        {
            ShowViewModel<OperatorBoxViewModel>(new Dictionary<string, string> { { "boxId", boxId.ToString() } });
        }

        public override void SubscribeMessenger()
        {
        }
    }
}
