/*
 * Serves as a binding target that turns view-model property changes into calls on PosPaymentView.
 * Each setter reacts to the incoming value, and each getter returns a fixed default, so the state
 * lives only in the view model. A true didFinish ends the bag step.
 */
namespace com.mivalin.android.core
{
    public class FinishedWithBagsListener
    {
        private PosPaymentView mainView;

        public FinishedWithBagsListener(PosPaymentView view)
        {
            mainView = view;
        }

        public bool didFinish
        {
            get { return false; }
            set
            {
                if (value)
                {
                    mainView.FinishedChoosingBags();
                }
            }
        }

        public bool didGetBags
        {
            get { return false; }
            set
            {
                if (value && (bool)Shared.AppManager.instance.GetObjectFromAdditionalAttributes(Shared.AppManager.DidChooseBagsKey) == false){
                    mainView.bagsViewBindHandler();
                }
            }
        }

        public int refreshRow
        {
            get { return 0; }
            set
            {
                // -1 means there is no row to refresh; any other value is passed on as a Bags
                // index.
                if (value != -1)
                {
                    mainView.RefreshRow(value);
                }
            }
        }

        public bool changeQuantity
        {
            get { return false; }
            set{ 
                mainView.refreshTable();
            }
        }
    }
}
