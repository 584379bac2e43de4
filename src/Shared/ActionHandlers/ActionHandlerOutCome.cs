/*
 * Named outcome strings that action handlers return, so callers can compare an ExecuteAsync result
 * against a field instead of a literal.
 */
namespace Shared{
	public class ActionHandlerOutCome {

		/// <summary>
		/// GetStoreActivetiesActionHandler picks one of these two, depending on whether one store
		/// or several came back.
		/// </summary>
		public static string GetStoreActivitySingleStore = "GetStoreActivitySingleStore";
		public static string GetStoreActivityMultiStore = "GetStoreActivityMultiStore";
		public static string GetOrderListOk = "GetOrderListOk";
        public static string ScanWaveFirst = "ScanWaveFirst";
        public static string ScanWaveInProgress = "ScanWaveInProgress";
        public static string ScanWaveDone = "ScanWaveDone";
        public static string OrderValidateSuccess = "OrderValidateSuccess";
        public static string AdminNotExist = "AdminNotExist";
        public static string AdminSignInComplete = "AdminSignInComplete";
        public static string OrderRecoveryComplete = "OrderRecoveryComplete";
        public static string GetOrderComplete = "GetOrderComplete";

    }
}
