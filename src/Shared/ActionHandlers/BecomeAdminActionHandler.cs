/*
 * Signs an operator in as admin by sending a password to an auth URL built from the user id. If
 * the response parses to a user, the shared settings are marked authenticated with that user as
 * operator. Initialize must run first to store the inputs. ExecuteAsync awaits the loader and then
 * returns the outcome that the callback wrote.
 */
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
    public class BecomeAdminActionHandler: IBecomeAdminActionHandler
    {
        private BaseViewModel viewModel;
        private string appUserId;
        private bool silent;
        private string adminPass;
        /// <summary>
        /// Set only by the callback. It keeps its value between calls on the same instance, so
        /// ExecuteAsync returns the earlier result if no callback ran this time.
        /// </summary>
        private string outCome;
        
        public void Initialize(BaseViewModel viewModel, string appUserId, string adminPass, bool silent)
        {
            this.viewModel = viewModel;
            this.appUserId = appUserId;
            this.adminPass = adminPass;
            this.silent = silent;
        }

        public async Task<string> ExecuteAsync()
        {
            await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel, Configuration.getAdminAuthFullURL(appUserId), adminPass, CallBack, silent);    
            return outCome;
        }

        private void CallBack(byte[] byteContent, bool isSilent)
        {
            var responseContent = System.Text.Encoding.UTF8.GetString(byteContent);
            // A JSON body of "null" gives a null user, which leaves the settings untouched and
            // yields AdminNotExist.
            User loggedInUser = JsonConvert.DeserializeObject<User>(responseContent);

            if(loggedInUser != null)
            {
                AppManager.instance.settings.IsAuthenticated = true;
                AppManager.instance.settings.Operator = loggedInUser;
            }
            GenerateOutCome(loggedInUser);
        }
        
        /// <summary>
        /// A null user yields AdminNotExist and any parsed user yields AdminSignInComplete.
        /// </summary>
        private void GenerateOutCome(User user)
        {
            if (user == null)
            {
                outCome = ActionHandlerOutCome.AdminNotExist;
            }
            else
            {
                outCome = ActionHandlerOutCome.AdminSignInComplete;
            }
        }
    }
}
