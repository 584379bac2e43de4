/*
 * Device scanner: Init it once, set the symbologies, then Start. Pause and Resume go around
 * dialogs, and each read arrives through OnScanned.
 */
using System;
using System.Collections.Generic;

namespace com.mivalin.devices.api
{
    public interface IScanner
    {
        EventHandler<SmartBarcode> OnScanned { get; set; }
        void Init(string license);
        void SetTypes(List<BarcodeType> types);
        void Start();
        void Stop();
        void Pause();
        void Resume();
        object GetScannerView();
    }
}
