/*
 * Admin side menu that supplies navigation actions for orders, interventions, waves, store
 * selection and server settings, and fixes the order of admin menu entries. ReOrderMenu filters
 * the requested components into a single column in a set order and passes it to setComponnents.
 * When none of the admin entries are requested, it falls back to the base layout. The constructor
 * builds two preset lists: a short one for store selection and the full admin list.
 */
using System.Collections.Generic ;

namespace Shared
{
    public abstract class AdminMenuViewModel : MenuViewModel
    {

        public readonly List<MenuComponent> adminStoreSelectionComponents;
        
        
        public readonly List<MenuComponent> adminComponents;
        
        public void GoOrders()
        {
            ShowViewModel<AdminOrderListViewModel>(); 
            
        }
        public void GoInterventions()
        {
            ShowViewModel<OperatorInterventionViewModel>();
        }
        public void GoWaves()
        {
            ShowViewModel<OperatorBoxListViewModel>();
        }

        public void GoTasks(){}
		
		public void GoSampling(){}
		
        public void GoStoreSelection()
        {
           // Store selection goes through AdminCycleManager.SignIn rather than navigating directly
           // to a view model.
           AdminCycleManager.SignIn();
        }
        public void GoChangeServer()
        {
           ShowViewModel<SettingsViewModel>();
        }
		
		/// <summary>
		/// The order of the checks below fixes the column order, not the input order; for example,
		/// input [ChangeServer, AdminOrders] yields [AdminOrders, ChangeServer].
		/// </summary>
		public override void ReOrderMenu (System.Collections.Generic.List<Shared.MenuComponent> newComponnents)
		{
		
			List<MenuComponent> columA = new List<MenuComponent>();
			List<List<MenuComponent>> columns = new List<List<MenuComponent>>();
			
			
			if (newComponnents.Contains(MenuComponent.AdminHeader))
				columA.Add(MenuComponent.AdminHeader);
			if (newComponnents.Contains(MenuComponent.AdminOrders))
				columA.Add(MenuComponent.AdminOrders);
			if (newComponnents.Contains(MenuComponent.AdminInterventions))
				columA.Add(MenuComponent.AdminInterventions);
			if (newComponnents.Contains(MenuComponent.AdminWaves))
				columA.Add(MenuComponent.AdminWaves);
			if (newComponnents.Contains(MenuComponent.Language))
				columA.Add(MenuComponent.Language);

			if (newComponnents.Contains(MenuComponent.AdminTasks))
				columA.Add(MenuComponent.AdminTasks);
			if (newComponnents.Contains(MenuComponent.Sampling))
				columA.Add(MenuComponent.Sampling);

			// Store selection appears only when AdminCycleManager.HasMultipleStores() holds, so a
			// single-store admin never sees it, even if it is requested.
			if (newComponnents.Contains(MenuComponent.AdminStoreSelection) &&  AdminCycleManager.HasMultipleStores())
				columA.Add(MenuComponent.AdminStoreSelection);
			if (newComponnents.Contains(MenuComponent.ChangeServer))
			    columA.Add(MenuComponent.ChangeServer);
		

	
			
			// Once any entry matches, requested components outside the checked set are dropped;
			// only an empty column defers to the base layout.
			if (columA.Count >0){
				columns.Add(columA);
				setComponnents(columns);
			
			}else{
				base.ReOrderMenu(newComponnents);
			}

		}
		
		protected AdminMenuViewModel():base()
		{
			// Store-selection list: header, language and server change only.
			adminStoreSelectionComponents = new List<MenuComponent>{MenuComponent.AdminHeader,
                                                                               MenuComponent.Language,
                                                                               MenuComponent.ChangeServer };
			
			
			// Full admin list; tasks and sampling are not in it, although ReOrderMenu places them
			// when they are requested.
			adminComponents = new List<MenuComponent>{MenuComponent.AdminHeader,
                                                    MenuComponent.AdminStoreSelection,
                                                    MenuComponent.AdminOrders,
                                                    MenuComponent.AdminInterventions,
                                                    MenuComponent.AdminWaves,
                                                    MenuComponent.Language,
                                                    MenuComponent.ChangeServer };
        }
		

	}
}
