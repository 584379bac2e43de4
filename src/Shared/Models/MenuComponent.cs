/*
 * Menu entries: a Separator, general entries from Cart to Sampling, then admin entries from
 * AdminHeader to AdminTasks.
 */
namespace Shared
{
	public enum MenuComponent
	{
		Separator,
		Cart,
		Items,
		NewOrder,
		PushOrder,
		Transaction,
		History,
		Language,
		Eula,
		Feedback,
		Reset,
		Offline,
		ChangeServer,
		Sampling,
		AdminHeader,
		AdminStoreSelection,
		AdminOrders,
		AdminInterventions,
		AdminWaves,
		AdminTasks
	}
}
