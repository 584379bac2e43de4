namespace com.mivalin.devices.api
{
    // A scanned barcode. The scanner sets the symbology; a MivaLin cart label (16 characters, 743…743) and an order-recovery
    // code (the DataMatrix of an order id, BaseCustomUserDialog.ShowBarcodeForOrderRecovery) are recognised from the data,
    // so they are told apart the same way whichever scanner read them.
    public class SmartBarcode
    {
        private BarcodeType barcodeType;

        public string Data { get; set; }

        public BarcodeType BarcodeType
        {
            get
            {
                // The cart test wins over the reported symbology: 7431234567890743 is a cart
                // whatever read it.
                if (Data != null && Data.Length == 16 && Data.StartsWith("743") && Data.EndsWith("743"))
                    return BarcodeType.MIVALIN_CART;
                // Null Data fails TryParse. TryParse also accepts a leading sign and surrounding
                // spaces.
                if (barcodeType == BarcodeType.DATA_MATRIX && long.TryParse(Data, out _))
                    return BarcodeType.MIVALIN_USER_RECOVERY;
                return barcodeType;
            }
            set { barcodeType = value; }
        }
    }
}
