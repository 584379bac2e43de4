namespace com.mivalin.devices.api
{
    // A barcode symbology, plus the MivaLin codes recognised from the data (see SmartBarcode).
    // The screens name a symbology in several spellings; each spelling is the same value, so every scanner enables the same decoder.
    public enum BarcodeType
    {
        /// <summary>
        /// As the first member, UNSPECIFIED is the default value, 0.
        /// </summary>
        UNSPECIFIED,
        UNKNOWN,
        CODE128,
        CODE_39,
        DATA_MATRIX,
        EAN_13,
        EAN_8,
        GS1_DATABAR,
        GS1_DATABAR_EXPANDED,
        GS1_DATABAR_LIMITED,
        INTERLEAVED_2_OF_5,
        QR_CODE,
        UPCA,
        UPCE,
        PDF417,
        AZTEC,
        /// <summary>
        /// SmartBarcode.BarcodeType derives these from the data. No decoder is enabled for them.
        /// </summary>
        MIVALIN_CART,
        MIVALIN_USER_RECOVERY,

        /// <summary>
        /// An alias shares its value, so ToString may give either name, and a switch cannot list
        /// both.
        /// </summary>
        Unknown = UNKNOWN,
        CODE_128 = CODE128,
        Code128 = CODE128,
        Vertical128 = CODE128,
        SuperMarketCart = CODE128,
        Datamatrix = DATA_MATRIX,
        EAN13 = EAN_13,
        Ean13 = EAN_13,
        Ean8 = EAN_8,
        ITF = INTERLEAVED_2_OF_5,
        Itf = INTERLEAVED_2_OF_5,
        QR = QR_CODE,
        Qr = QR_CODE,
        UPC_A = UPCA,
        UPC_E = UPCE
    }
}
