/*
 * Fetches the user's store activities, sorts them by store name, stores them in the shared
 * store-activity inspector and reports whether there is one store or several. Initialize must run
 * first: it sets the user, view model and silent flag and resolves the inspector. ExecuteAsync
 * returns whatever outCome CallBack has set by the time the loader's task completes, or null if
 * the callback has not run.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Shared{
	public class GetStoreActivetiesActionHandler : IGetStoreActivetiesActionHandler{
		
		private BaseViewModel viewModel;
		private long userId;
		private bool silent;
		private IStoreActivityModelInspector storeActivityModelInspector;
		
		public void Initialize(long userId,BaseViewModel viewModel,bool silent){
			this.userId = userId;
			this.viewModel = viewModel;
			this.silent = silent;
			storeActivityModelInspector = Mvx.Resolve<IStoreActivityModelInspector>();
		}
		
		private string outCome;
		public async Task<string> ExecuteAsync(){
			
			var request = new StoreActivityRequest(userId);
			await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel,Configuration.getAllStoresFullURL(),request,CallBack,silent);
			return outCome;
			
		}
		
		private void CallBack(byte[] byteContent, Boolean isSilent){
			var content = Encoding.UTF8.GetString(byteContent);
			var parseObject = JsonConvert.DeserializeObject<StoreActivityResponse>(content);
			var storeActivities = parseObject.storeActivities;
			// Orders the activities by store name, so stores "B" and "A" become "A" and "B";
			// ToArray().ToList() yields a new list.
			storeActivities = storeActivities.OrderBy(Sa => Sa.store.name).ToArray().ToList();
			storeActivityModelInspector.StoreActivities = storeActivities;
			GenerateOutCome(storeActivities);
		}
		
		private void GenerateOutCome(List<StoreActivity> storeActivities){
			
			// Exactly one activity gives the single-store outcome; zero, or two or more, give the
			// multi-store outcome.
			outCome = storeActivities.Count == 1 ?  ActionHandlerOutCome.GetStoreActivitySingleStore : ActionHandlerOutCome.GetStoreActivityMultiStore;

		}
	}
}
