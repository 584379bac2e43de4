/*
 * Drives an EMDK barcode scanner and turns each successful decode into a SmartBarcode raised
 * through OnScanned. Init requests an EMDK manager. OnOpened then takes the barcode manager, binds
 * the first supported device with the Hard trigger type and raises OnInitialize. After that, Start
 * enables the device, turns on only the decoders in the requested type list and begins a read.
 * Each time the scanner goes Idle, a new read is issued while shouldRead is set, so reading
 * continues scan after scan until Pause or Stop clears the flag. OnClosed tears everything down
 * and reinitializes at once, hooking startAfterInit so that Start runs again when the new manager
 * opens.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;

namespace com.mivalin.devices.android
{
    public class ZebraScanner :
        Java.Lang.Object,
        IScanner,
        EMDKManager.IEMDKListener
    {
        public EventHandler<SmartBarcode> OnScanned { get; set; }
        public EventHandler OnInitialize { get; set; }

        private EMDKManager emdkManager = null;
        private BarcodeManager barcodeManager = null;
        private Symbol.XamarinEMDK.Barcode.Scanner scanner = null;
        private IList<ScannerInfo> scannerList = null;
        private List<BarcodeType> typesRequired = new List<BarcodeType>();
        /// <summary>
        /// Set only while startAfterInit runs Start. A failure in that automatic restart is then
        /// only logged instead of calling OnClosed, which would reinitialize and restart again in a
        /// loop.
        /// </summary>
        private bool startingAfterInit = false;
        /// <summary>
        /// Guards the single retry in ScannerStatusChanged: after a ScannerException it enables the
        /// scanner and re-enters once.
        /// </summary>
        private bool readingAfterEnable = false;

        /// <summary>
        /// Setup finishes asynchronously in OnOpened, which raises OnInitialize. Calling Start
        /// before then throws on the null scanner. Start handles that by calling OnClosed, which
        /// reinitializes and starts automatically once EMDK opens.
        /// </summary>
        public void Init(string license)
        {
            EMDKManager.GetEMDKManager(Android.App.Application.Context, this);
        }

        /// <summary>
        /// The list is kept by reference and applied on the next Start. A null list makes
        /// setRequiredTypes throw inside Start's catch.
        /// </summary>
        public void SetTypes(List<BarcodeType> types)
        {
            typesRequired = types;
        }

        /// <summary>
        /// Enabling must come before setRequiredTypes, which rewrites the config and issues the
        /// first read. A failure outside an automatic restart calls OnClosed, which reinitializes
        /// EMDK and runs Start again once it opens.
        /// </summary>
        public void Start() {
            try
            {
                scanner.Enable();
                Console.WriteLine("Mivalin - Scanner - Enable On Start");
                setRequiredTypes();
            }
            catch (Exception ex)
            {
                if (!startingAfterInit)
                {
                    OnClosed();
                }
                Console.WriteLine("Exception: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so it runs once for each registration made by OnClosed.
        /// </summary>
        private void startAfterInit(object sender, EventArgs e)
        {
            OnInitialize -= startAfterInit;
            startingAfterInit = true;
            Start();
            startingAfterInit = false;
        }

        /// <summary>
        /// Clearing shouldRead first stops an Idle status that follows CancelRead from starting a
        /// new read. The EMDK manager is kept, so Start can enable the scanner again.
        /// </summary>
        public void Stop()
        {
            shouldRead = false;
            try
            {
                Console.WriteLine("Mivalin - Scanner - stop reading On Stop");
                scanner.CancelRead();
                scanner.Disable();
                Console.WriteLine("Mivalin - Scanner - disable On Stop");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Unlike Start, this only issues a read and neither re-enables nor reconfigures the
        /// scanner. A failure calls OnClosed, which rebuilds the scanner and runs Start once EMDK
        /// reopens.
        /// </summary>
        public void Resume()
        {
            try
            {
                shouldRead = true;
                Console.WriteLine("Mivalin - Scanner - start reading On Resume");
                scanner.Read();
            }
            catch (Exception ex)
            {
                OnClosed();
                Console.WriteLine("Exception: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Leaves the scanner enabled and its config unchanged. The null-conditional call lets
        /// Pause run before initialization.
        /// </summary>
        public void Pause()
        {
            shouldRead = false;
            Console.WriteLine("Mivalin - Scanner - stop reading On Pause");
            scanner?.CancelRead();
        }

        public Object GetScannerView()
        {
            return null;
        }
        /// <summary>
        /// Starts as true and gates the re-read issued on every Idle status.
        /// </summary>
        private bool shouldRead = true;


        /// <summary>
        /// Also runs as the EMDK listener callback when EMDK closes the manager. In every case it
        /// ends by requesting a new manager, so the scanner is rebuilt and started again.
        /// </summary>
        public void OnClosed()
        {

            DeInitScanner();

            if (barcodeManager != null)
            {
                barcodeManager = null;
            }

            if (emdkManager != null)
            {
                emdkManager.Release(EMDKManager.FEATURE_TYPE.Barcode);
                emdkManager.Release();
                emdkManager = null;
            }
            scannerList = null;
            // Registered before Init so that the OnInitialize raised by the next OnOpened restarts
            // scanning.
            OnInitialize += startAfterInit;
            Init(null);
            Console.WriteLine("Mivalin - Scanner - On closed");
        }

        public void OnOpened(EMDKManager emdkManagerInstance)
        {
            emdkManager = emdkManagerInstance;
            try
            {
                // If no barcode manager is returned, scannerList stays null and InitScanner
                // returns without a scanner, but OnInitialize is still raised.
                barcodeManager = (BarcodeManager)emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Barcode);

                if (barcodeManager != null)
                {
                    scannerList = barcodeManager.SupportedDevicesInfo;
                }
                InitScanner();
                OnInitialize?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception:" + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Binds only the first supported device. An existing scanner is kept as it is, so handlers
        /// are attached only when a new device is bound.
        /// </summary>
        private void InitScanner()
        {
            if (scanner == null)
            {
                if ((scannerList == null) || (scannerList.Count == 0))
                {
                    return;
                }

                scanner = barcodeManager.GetDevice(scannerList[0]);

                if (scanner == null)
                {
                    return;
                }
                scanner.Data += ScannerDataChanged;
                scanner.Status += ScannerStatusChanged;
                scanner.TriggerType = Symbol.XamarinEMDK.Barcode.Scanner.TriggerTypes.Hard;
            }
        }

        /// <summary>
        /// Only the Idle state is acted on; every other state is ignored.
        /// </summary>
        private void ScannerStatusChanged(object sender, Symbol.XamarinEMDK.Barcode.Scanner.StatusEventArgs e)
        {
            if (e == null || e.P0 == null || e.P0.State == null)
            {
                return;
            }

            StatusData status = e.P0;
            StatusData.ScannerStates state = status.State;

            // Indication to read
            if (state == StatusData.ScannerStates.Idle)
            {
                try
                {
                    //We need a delay between strings, because we need time to clear out the barcode data and display string from the terminal
                    Thread.Sleep(150);
                    // The IsReadPending check avoids calling Read while a read is still
                    // outstanding.
                    if (shouldRead && !scanner.IsReadPending)
                    {
                        Console.WriteLine("Mivalin - Scanner - start reading On ScannerStatusChanged");
                        scanner.Read();
                    }
                }
                catch (ScannerException ex)
                {
                    Console.WriteLine(ex.StackTrace);
                    // readingAfterEnable is true during the recursive call, so the retry runs at
                    // most once per event, and a second ScannerException there just returns.
                    if (scanner == null || readingAfterEnable)
                    {
                        return;
                    }
                    scanner.Enable();
                    Console.WriteLine("Mivalin - Scanner - Enable On ScannerStatusChanged Exception");
                    readingAfterEnable = true;
                    ScannerStatusChanged(sender, e);
                    readingAfterEnable = false;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Only the first ScanData of a successful collection is reported. Failed results and empty
        /// collections raise nothing.
        /// </summary>
        private void ScannerDataChanged(object sender, Symbol.XamarinEMDK.Barcode.Scanner.DataEventArgs e)
        {
            if (e == null || e.P0 == null)
            {
                return;
            }

            ScanDataCollection scanDataCollection = e.P0;

            if ((scanDataCollection != null) && (scanDataCollection.Result == ScannerResults.Success))
            {
                IList<ScanDataCollection.ScanData> scanData = scanDataCollection.GetScanData();

                if ((scanData != null) && scanData.Count > 0 && scanData[0] != null)
                {
                    ScanDataCollection.ScanData data = scanData[0];
                    BarcodeType barcodeType = generateBarcodeType(data.LabelType);
                    string barcodeString = data.Data;

                    SmartBarcode barcode = new SmartBarcode()
                    {
                        BarcodeType = barcodeType,
                        Data = barcodeString
                    };

                    OnScanned?.Invoke(this,barcode);
                }
            }
        }

        /// <summary>
        /// Label types without a branch fall back to CODE128, the same value as a real Code 128
        /// label. Upce0 and Upce1 both become UPCE.
        /// </summary>
        private BarcodeType generateBarcodeType(ScanDataCollection.LabelType type)
        {
            BarcodeType barcodeType = BarcodeType.CODE128;
            if (type == ScanDataCollection.LabelType.Code128)
            {
                barcodeType = BarcodeType.CODE128;
            }
            else if (type == ScanDataCollection.LabelType.Datamatrix)
            {
                barcodeType = BarcodeType.DATA_MATRIX;
            }
            else if (type == ScanDataCollection.LabelType.Gs1Databar)
            {
                barcodeType = BarcodeType.GS1_DATABAR;
            }
            else if (type == ScanDataCollection.LabelType.Gs1DatabarExp)
            {
                barcodeType = BarcodeType.GS1_DATABAR_EXPANDED;
            }
            else if (type == ScanDataCollection.LabelType.Gs1DatabarLim)
            {
                barcodeType = BarcodeType.GS1_DATABAR_LIMITED;
            }
            else if (type == ScanDataCollection.LabelType.Ean13)
            {
                barcodeType = BarcodeType.EAN_13;
            }
            else if (type == ScanDataCollection.LabelType.Ean8)
            {
                barcodeType = BarcodeType.EAN_8;
            }
            else if (type == ScanDataCollection.LabelType.I2of5)
            {
                barcodeType = BarcodeType.INTERLEAVED_2_OF_5;
            }
            else if (type == ScanDataCollection.LabelType.Qrcode)
            {
                barcodeType = BarcodeType.QR_CODE;
            }
            else if (type == ScanDataCollection.LabelType.Upca)
            {
                barcodeType = BarcodeType.UPCA;
            }
            else if (type == ScanDataCollection.LabelType.Upce0 || type == ScanDataCollection.LabelType.Upce1)
            {
                barcodeType = BarcodeType.UPCE;
            }
            else if (type == ScanDataCollection.LabelType.Pdf417)
            {
                barcodeType = BarcodeType.PDF417;
            }
            return barcodeType;
        }

        /// <summary>
        /// The steps run in order, and a ScannerException skips the ones after it. The handlers are
        /// still detached and the field cleared afterwards. Exceptions of other types are not
        /// caught here.
        /// </summary>
        private void DeInitScanner()
        {
            if (scanner != null)
            {

                try
                {
                    scanner.CancelRead();
                    scanner.Disable();
                    scanner.Release();
                    Console.WriteLine("Mivalin - Scanner - disable On DeInitScanner");
                }
                catch (ScannerException e)
                {
                    Console.WriteLine(e.StackTrace);
                }

                // Clear the listener
                scanner.Data -= ScannerDataChanged;
                scanner.Status -= ScannerStatusChanged;

                scanner = null;
            }
        }

        /// <summary>
        /// shouldRead is cleared while the config changes so that Idle statuses in that window
        /// start no read. It is set again before the explicit Read at the end.
        /// </summary>
        private void setRequiredTypes()
        {
            shouldRead = false;
            Console.WriteLine("Mivalin - Scanner - stop reading On setRequiredTypes");
            scanner.CancelRead();
            ScannerConfig config = scanner.GetConfig();
            // Maps each supported BarcodeType to its decoder in the fetched config. UPCE maps only
            // to the Upce0 decoder.
            Dictionary<BarcodeType, ScannerConfig.DecoderParameters.BaseDecoder> barcodes = new Dictionary<BarcodeType, ScannerConfig.DecoderParameters.BaseDecoder>();
            barcodes.Add(BarcodeType.CODE128, config.DecoderParams.Code128);
            barcodes.Add(BarcodeType.GS1_DATABAR, config.DecoderParams.Gs1Databar);
            barcodes.Add(BarcodeType.GS1_DATABAR_EXPANDED, config.DecoderParams.Gs1DatabarExp);
            barcodes.Add(BarcodeType.GS1_DATABAR_LIMITED, config.DecoderParams.Gs1DatabarLim);
            barcodes.Add(BarcodeType.DATA_MATRIX, config.DecoderParams.DataMatrix);
            barcodes.Add(BarcodeType.EAN_13, config.DecoderParams.Ean13);
            barcodes.Add(BarcodeType.EAN_8, config.DecoderParams.Ean8);
            barcodes.Add(BarcodeType.INTERLEAVED_2_OF_5, config.DecoderParams.I2of5);
            barcodes.Add(BarcodeType.QR_CODE, config.DecoderParams.QrCode);
            barcodes.Add(BarcodeType.UPCA, config.DecoderParams.Upca);
            barcodes.Add(BarcodeType.UPCE, config.DecoderParams.Upce0);
            barcodes.Add(BarcodeType.PDF417, config.DecoderParams.Pdf417);

            var keys = barcodes.Keys.ToArray();
            foreach (var key in keys)
            {
                // A decoder is enabled exactly when its type is in typesRequired, so an empty list
                // disables all twelve decoders listed above.
                barcodes[key].Enabled = typesRequired.Contains(key);
            }
          
            // Changes made on the decoder objects take effect only when the whole config is
            // written back here.
            scanner.SetConfig(config);
            shouldRead = true;
            Console.WriteLine("Mivalin - Scanner - start reading On setRequiredTypes");
            scanner.Read();
            Console.WriteLine("Mivalin - Scanner - is reading - " + scanner.IsReadPending.ToString());
        }
    }
}
