/*
 * Base for screens that share the side menu. It holds the candidate menu lists, builds the visible
 * menu and supplies the commands behind it. Admin and settings access prompt for a password, check
 * it against the server and act in the response handlers. Releasing, pushing and switching to
 * offline go through GeneralAsyncLoad and end in handlers that reset shared AppManager and loader
 * state. ReOrderMenu filters a requested list into three groups, and setComponnents flattens them
 * with separators into components.
 */
using System;
using Shared;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using System.Collections.Generic;
using Acr.UserDialogs;
using System.Threading.Tasks;
using System.Linq;
using System.Text;
using Shared.MivaLin.Model;

namespace Shared
{
	public abstract class MenuViewModel : BaseViewModel
	{

		protected IMvxMessenger _messenger;
		/// <summary>
		/// The flattened menu, Separator entries included. setComponnents rebuilds it from scratch,
		/// so it is null until a menu has been built.
		/// </summary>
		public List<MenuComponent> components;

		protected string _orderId;
		protected int _count;

		IMvxCommand _goDelete;

		/// <summary>
		/// These are candidate lists for each order state. ReOrderMenu may drop entries, so being
		/// listed here does not mean an item is shown.
		/// </summary>
		public readonly List<MenuComponent> orderExistsComponnets = new List<MenuComponent> 
																{ 
																	MenuComponent.Transaction,
																	MenuComponent.Cart,
																	MenuComponent.Items,
																	MenuComponent.Reset,
																	MenuComponent.PushOrder,
																	MenuComponent.History,
																	MenuComponent.Language,
																	MenuComponent.Feedback,
																	MenuComponent.Eula,

																};

		public readonly List<MenuComponent> noOrderComponnets = new List<MenuComponent> { 
																	MenuComponent.Transaction,
																	MenuComponent.History,
																	MenuComponent.Language,
																	MenuComponent.Feedback,
																	MenuComponent.Eula,

																};

		public readonly List<MenuComponent> checkoutComponnets = new List<MenuComponent> { 
																	MenuComponent.Transaction,
																	MenuComponent.Items,
																	MenuComponent.NewOrder,
																	MenuComponent.Language,
																	MenuComponent.Feedback,
																	MenuComponent.Eula

																};

		public readonly List<MenuComponent> checkoutFailedComponnets = new List<MenuComponent> { 
																	MenuComponent.Transaction,
																	MenuComponent.Items,
																	MenuComponent.Reset,
																	MenuComponent.PushOrder,
																	MenuComponent.Feedback,
																	MenuComponent.Eula
																};


		public abstract void SubscribeMessenger();

		/// <summary>
		/// SubscribeMessenger runs from this base constructor, before any derived constructor body.
		/// Overrides can use _messenger, but they must not rely on fields that a derived
		/// constructor assigns.
		/// </summary>
		public MenuViewModel ()
		{
			ManualConstructor(Mvx.Resolve<IMvxMessenger>());
		}

		void ManualConstructor(IMvxMessenger messenger)
		{
			_messenger = messenger;
			SubscribeMessenger ();
		}

		public string OrderId { 
			get { return _orderId; } 
			set { 
				_orderId = value; 
				RaisePropertyChanged(() => OrderId); 
			} 
		}

		public virtual int Count { 
			get { return _count; } 
			set { 
				_count = value; 
				RaisePropertyChanged(() => Count); 
			} 
		}

		public IMvxCommand AddCart {
			get {
				return new MvxCommand(GoAddCart);
			}
		}

		void GoAddCart()
		{
			ShowViewModel<ScanCartViewModel>();
		}

		public IMvxCommand AddMultipleCarts {
			get {
				return new MvxCommand(GoAddMultipleCarts);
			}
		}

		void GoAddMultipleCarts()
		{
			ShowViewModel<ScanMultipleCartsViewModel>();
		}

		public IMvxCommand GoAdmin {
			get {
				return new MvxCommand (() => {
					ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
					popup.PromptDisplayer(AdminPromptResult, new AdminEnterPasswordSmartException());
				});
			}
			set {
				
			}
		}

		/// <summary>
		/// Sends the typed password to the admin auth endpoint for the current user's uuid. A
		/// cancelled prompt sends nothing.
		/// </summary>
		public async void AdminPromptResult(PromptResult result)
		{
			if(result.Ok)
			{
				await GeneralAsyncLoad(Configuration.getAdminAuthFullURL(AppManager.instance.appUser.uuid), result.Text, ProcessAdminDashboardAuthResponse);
			}
		}

		public IMvxCommand GoSettings {
			get {
				return new MvxCommand (() => {
					ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
					popup.PromptDisplayer(SettingsPromptResult, new AdminEnterPasswordSmartException());
				});
			}
			set {

			}
		}

		async void SettingsPromptResult(PromptResult result)
		{
			if(result.Ok)
			{
				await GeneralAsyncLoad(Configuration.getAdminAuthFullURL(AppManager.instance.appUser.uuid), result.Text, ProcessSettingsAuthResponse);
			}
		}


		/// <summary>
		/// A response that deserializes to a User opens settings. A null result prompts again with
		/// the wrong-password message and routes back to SettingsPromptResult, so the user can
		/// retry until they cancel.
		/// </summary>
		private void ProcessSettingsAuthResponse(byte[] byteContent, bool silent)
		{
			string content = Encoding.UTF8.GetString (byteContent);
			User resultUser = JsonConvert.DeserializeObject<User>(content);
			if (resultUser != null) {
				ShowViewModel<SettingsViewModel>();
			} else {
				ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
				popup.PromptDisplayer (SettingsPromptResult, new AdminWrongPasswordSmartException ());
			}
		}

		/// <summary>
		/// Uses the same check as the settings path. On success it marks the settings as
		/// authenticated, stores the returned user as operator and signs in through
		/// AdminCycleManager.
		/// </summary>
		private void ProcessAdminDashboardAuthResponse(byte[] byteContent, bool silent)
		{
			string content = Encoding.UTF8.GetString (byteContent);
			User resultUser = JsonConvert.DeserializeObject<User>(content);
			if (resultUser != null) {
				AppManager.instance.settings.IsAuthenticated = true;
				AppManager.instance.settings.Operator = resultUser;
				AdminCycleManager.SignIn ();
			} else {
				ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
				popup.PromptDisplayer (AdminPromptResult, new AdminWrongPasswordSmartException ());
			}
		}

		public IMvxCommand GoDelete {
			get {
				_goDelete = new MvxCommand(ReleaseOrder);
				return _goDelete;
			}
		}

		/// <summary>
		/// Asks for confirmation first. Only a confirmed release calls the server with the user id,
		/// and ReleaseOrderFinished runs from the response handler.
		/// </summary>
		void ReleaseOrder()
		{
			ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
			popup.ConfirmDisplayer (async (result) => {
				if (result) {
					await GeneralAsyncLoad (Configuration.getReleaseOrderFullURL(), AppManager.instance.appUser.id, ProcessResetOrderResponse, false);
				}
			}, new NewOrderSmartException(), this);
		}

		/// <summary>
		/// Clears order data and configuration, then shows the splash screen. Derived screens can
		/// override this to change what follows a release.
		/// </summary>
		protected virtual void ReleaseOrderFinished()
		{
			AppManager.instance.CleanAdditionalAttributes ();
			AppConfiguration.Instance.CleanConfigurations ();

			Mvx.Resolve<IReleaseOrder> ().ShowSplashScreen();
		}

		public IMvxCommand PushOrderToPos {
			get {
				return new MvxCommand (async () => {
					// Pushing needs an active order with a positive total. A missing or
					// zero-priced order is reported as NoItemsInOrder through ReportError.
					if(AppManager.instance.activeOrder != null && AppManager.instance.activeOrder.totalPrice > 0)
					{
						await GeneralAsyncLoad (Configuration.getPushOrderToStoreFullURL(), AppManager.instance.activeOrder.id, ProcessPushOrderResponse, false);
					}
					else
					{
						ReportError(new NoItemsInOrderSmartException());
					}
				});
			}
		}

		/// <summary>
		/// Trap, Block and Log show a plain popup. Approve asks whether to go to operator
		/// intervention, with the localized label and Cancel as buttons. Levels not listed show
		/// nothing.
		/// </summary>
		public override void ReportError(SmartException exception)
		{
			String goTo = LanguageUtils.LocalizedString ("goToIntervention");

			ISmartPopup popup = Mvx.Resolve<ISmartPopup>();
			switch (exception.level) 
			{
				case ExceptionLevel.Trap:
				case ExceptionLevel.Block:
				case ExceptionLevel.Log: 
					{
						popup.PopupDisplayer(exception, this);
						break;
					}
				case ExceptionLevel.Approve: 
					{
						popup.ConfirmDisplayer(approveAction, exception, this, goTo, "Cancel");
						break;
					}
			}
		}

		void approveAction(bool confirm)
		{
			if (confirm) {
				ShowViewModel<OperatorInterventionViewModel>();
			}
		}

		public IMvxCommand History {
			get {
				return new MvxCommand (GoHistory);
			}
		}

		/// <summary>
		/// Toggles the loader. With the demo loader active, it first releases the order on the
		/// server, and the response handler then installs the offline loader. With any other
		/// loader, it installs the demo loader and resets locally without a server call, passing
		/// null because the reset handler ignores its content.
		/// </summary>
		public IMvxCommand SwitchToOffline {
			get {
				return new MvxCommand (() => {
					var tcs = new TaskCompletionSource<bool>();
					ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
					popup.ConfirmDisplayer (async (result) => {
						tcs.TrySetResult(result);

						if (result) {
							IAsyncLoader asyncLoader = Mvx.Resolve<IAsyncLoader> ();

							if(asyncLoader is DemoServerAsyncLoader)
							{
								await GeneralAsyncLoad (Configuration.getReleaseOrderFullURL(), AppManager.instance.appUser.id, ProcessSwitchToOfllineResponse, false);
							}
							else
							{
								Mvx.RegisterSingleton<IAsyncLoader> (new DemoServerAsyncLoader ());
								ProcessResetOrderResponse(null, false);
							}
						}
					}, new NewOrderSmartException(), this, LanguageUtils.LocalizedString("approve"), LanguageUtils.LocalizedString("cancel"));
				});
			}
			set {
				
			}
		}

		void GoHistory()
		{
			ShowViewModel<HistoricalTransactionsViewModel>();
		}

		private void ProcessResetOrderResponse(byte[] byteContent, bool silent) {
			ReleaseOrderFinished ();
		}

		/// <summary>
		/// Drops the active order before the common reset, so the offline session starts without
		/// it.
		/// </summary>
		private void ProcessSwitchToOfllineResponse(byte[] byteContent, bool silent) {
			Mvx.RegisterSingleton<IAsyncLoader> (new OfflineAsyncLoader ());

		
			AppManager.instance.activeOrder = null;
			ProcessResetOrderResponse (byteContent, silent);
		}

		private void ProcessPushOrderResponse(byte[] byteContent, bool silent) {
			ISmartPopup popup = Mvx.Resolve<ISmartPopup> ();
			popup.PopupDisplayer (new OrderPushedSuccessSmartException(), this);

		}

		protected void GoToApproveIntervention ()
		{
			Dictionary<string, string> param = new Dictionary<string, string> ();
			param.Add ("onlyOrder", "true");
			ShowViewModel<OperatorInterventionViewModel> (param);
		}

		/// <summary>
		/// Shaped as a response handler. It ignores its input and releases the user's order on the
		/// server, ending in the same reset as GoDelete.
		/// </summary>
		protected async void ScanErrorResponse (byte[] byteContent, bool silent)
		{

			await GeneralAsyncLoad (Configuration.getReleaseOrderFullURL(), AppManager.instance.appUser.id, ProcessResetOrderResponse, false);

		}

		/// <summary>
		/// The checks below fix the output order, whatever the input order, and entries not tested
		/// here, such as Feedback, are dropped. For example, noOrderComponnets yields
		/// [Transaction], [Language, History] and [Eula], with Offline added when a demo or offline
		/// loader is registered.
		/// </summary>
		public virtual void ReOrderMenu(List<MenuComponent> newComponnents)
		{
			List<MenuComponent> components1 = new List<MenuComponent>();
			List<MenuComponent> components2 = new List<MenuComponent>();
			List<MenuComponent> components3 = new List<MenuComponent>();

			List<List<MenuComponent>> componnentLists = new List<List<MenuComponent>>();


			if (newComponnents.Contains (MenuComponent.Transaction))
			{
				components1.Add(MenuComponent.Transaction);
			}

			if (newComponnents.Contains (MenuComponent.Cart))
			{
				components1.Add(MenuComponent.Cart);
			}

			if (newComponnents.Contains (MenuComponent.Items))
			{
				components1.Add(MenuComponent.Items);
			}

			if (newComponnents.Contains (MenuComponent.Reset))
			{
				components1.Add(MenuComponent.Reset);
			}

			if (newComponnents.Contains (MenuComponent.NewOrder))
			{
				components1.Add(MenuComponent.NewOrder);
			}


			// PushOrder needs a role test (admin, or operator with rescan complete) and an active
			// order holding at least one cart. Failing either test hides it.
			if (newComponnents.Contains(MenuComponent.PushOrder)) 
			{
				Settings settings = AppManager.instance.settings;
				bool pushVisibilityTest = settings.IsAdmin || 
					(settings.IsOperator && settings.IsRescanComplete);
				bool pushEnableTest = AppManager.instance.activeOrder != null && AppManager.instance.activeOrder.carts.Count > 0;

				if (pushVisibilityTest && pushEnableTest)
				{
					components1.Add(MenuComponent.PushOrder);
				}
			}

		 
			if (newComponnents.Contains (MenuComponent.Language))
			{
				components2.Add(MenuComponent.Language);
			}
		 

			if (newComponnents.Contains (MenuComponent.History))
			{
				components2.Add(MenuComponent.History);
			}

			if (newComponnents.Contains (MenuComponent.Eula))
			{
				components3.Add(MenuComponent.Eula);
			}

			if (Mvx.Resolve<IAsyncLoader>() is DemoServerAsyncLoader || Mvx.Resolve<IAsyncLoader>() is OfflineAsyncLoader) 
			{
				components3.Add (MenuComponent.Offline);
			}

			componnentLists.Add (components1);	
			componnentLists.Add (components2);	
			componnentLists.Add (components3);	

			setComponnents (componnentLists);
		}

		/// <summary>
		/// Each later group gets a separator based on the size of the group before it. Group 2 gets
		/// one only when group 1 has two or more entries, and group 3 gets one when group 2 has
		/// any. For example, [Transaction], [Language, History], [Eula] gives Transaction,
		/// Language, History, Separator, Eula.
		/// </summary>
		protected void setComponnents (List<List<MenuComponent>> componnentLists)
		{
			components = new List<MenuComponent>();

			for (int i = 0; i < componnentLists.Count; i++) {
				List<MenuComponent> currentComponents = componnentLists [i];
				if (i > 0 && i < componnentLists.Count) {
					int sub = i == 1 ? 1 : 0;
					List <MenuComponent> prevComponents = componnentLists [i - 1];
					if (prevComponents.Count > sub) {
						components.Add (MenuComponent.Separator);
					}
				}
				foreach (MenuComponent component in currentComponents) {
					components.Add (component);
				}
			}
		}
	}
}
