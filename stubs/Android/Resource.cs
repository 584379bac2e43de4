// A stand-in for the Android host: the framework's own resource ids (`Android.Resource.*`) that the app uses.
namespace Android
{
	public partial class Resource
	{
		public partial class Attribute
		{
			public const int ColumnWidth = 0x01010261;
		}

		public partial class Id
		{
			public const int Content = 0x01020002;
			public const int Edit = 0x01020003;
			public const int Text1 = 0x01020014;
		}

		public partial class Layout
		{
			public const int SimpleSpinnerItem = 0x01090008;
			public const int SimpleSpinnerDropDownItem = 0x01090009;
		}

		public partial class Style
		{
			public const int ThemeMaterialLightDialogAlert = 0x010302d1;
		}
	}
}
