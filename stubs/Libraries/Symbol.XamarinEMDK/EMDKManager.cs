// Stands in for Symbol.XamarinEMDK (Zebra device SDK): the EMDK manager opens at once on the main queue and hands out the barcode and profile managers; profiles always apply.
using System.Security;
using Android.Content;
using Android.StandIn;
using Symbol.XamarinEMDK.Barcode;

namespace Symbol.XamarinEMDK
{
	public class EMDKManager : Java.Lang.Object
	{
		BarcodeManager barcodeManager;

		public enum FEATURE_TYPE { Barcode, Profile }

		public interface IEMDKListener : Java.Lang.IJavaObject
		{
			void OnOpened(EMDKManager emdkManager);
			void OnClosed();
		}

		public static EMDKResults GetEMDKManager(Context context, IEMDKListener listener)
		{
			var manager = new EMDKManager();
			Host.Post(() => listener.OnOpened(manager));
			return new EMDKResults(EMDKResults.STATUS_CODE.Success, "");
		}

		public Java.Lang.Object GetInstance(FEATURE_TYPE type)
		{
			if (type == FEATURE_TYPE.Profile)
				return new ProfileManager();
			return barcodeManager ?? (barcodeManager = new BarcodeManager());
		}

		public void Release(FEATURE_TYPE type)
		{
			if (type == FEATURE_TYPE.Barcode)
				Release();
		}

		public void Release()
		{
			barcodeManager?.Release();
			barcodeManager = null;
		}
	}

	public class ProfileManager : Java.Lang.Object
	{
		public enum PROFILE_FLAG { Set }

		/// <summary>
		/// Every profile counts as applied in this stub: the flag and extraData are ignored and no
		/// profile is read, unlike EMDK, which applies the named profile from the app's
		/// configuration and can fail; the XML only echoes the name.
		/// </summary>
		public EMDKResults ProcessProfile(string profileName, PROFILE_FLAG profileFlag, string[] extraData)
		{
			return new EMDKResults(EMDKResults.STATUS_CODE.CheckXml, "<wap-provisioningdoc><characteristic type=\"Profile\"><parm name=\"ProfileName\" value=\""
				+ SecurityElement.Escape(profileName) + "\"/></characteristic></wap-provisioningdoc>");
		}
	}

	public class EMDKResults : Java.Lang.Object
	{
		public enum STATUS_CODE { Success, CheckXml }

		public EMDKResults(STATUS_CODE statusCode, string statusString)
		{
			StatusCode = statusCode;
			StatusString = statusString;
		}

		public STATUS_CODE StatusCode { get; }
		public string StatusString { get; }
	}
}
