/*
 * Shows an order's invoice as an image, switches between two invoice image sources, and shares the
 * invoice bytes as a PDF. OnViewModelSet inflates the layout, starts a background download of the
 * full invoice image, binds a SmartImageView to ViewModel.Invoice and wires the toggle to reload
 * from the other source. Each download runs on its own thread and touches the UI only through
 * RunOnUiThread. A failed download raises a popup that flips the toggle, and the two not-found
 * flags end the screen once both sources have failed. Going back shows the transaction history,
 * empties the caches and finishes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;
using System.Threading;
using System.IO;
using Android.Graphics;
using Cirrious.CrossCore;
using Android.Content.PM;
using Android.Graphics.Drawables;
using com.mivalin.android.core.Views.Image;

namespace com.mivalin.android.core
{
	[Activity (Label = "Invoice", ScreenOrientation = ScreenOrientation.Portrait)]
	public class InvoiceView : BaseView<InvoiceViewModel>
	{
		/// <summary>
		/// Set when the source used while the toggle is checked fails to load; once
		/// metroInvoiceNotFound is also set, the screen goes back.
		/// </summary>
		private bool invoiceNotFound = false;
		private bool metroInvoiceNotFound = false;

		protected override void OnViewModelSet() 
		{
			this.SetContentView (Resource.Layout.invoice_view);

			setNavBar ();
			overrideFonts (false);

			loadInvoiceThread (Configuration.getInvoiceImageFullURL(ViewModel.OrderId));

			var shareLayout = FindViewById<RelativeLayout> (Resource.Id.shareLayout);
			shareLayout.SetOnClickListener(new ButtonOnClickListener(DownloadInvoice));

			SmartImageView imageView = this.FindViewById<SmartImageView>(Resource.Id.boxcamera);
			// Binds RawImage to ViewModel.Invoice, so the bytes ShowInvoice loads reach this view,
			// separate from the bitmap loadInvoice puts on invoicepdfview.
			var set = this.CreateBindingSet<InvoiceView, InvoiceViewModel>();
			set.Bind(imageView)
				.For(tp => tp.RawImage)
				.To(z => z.Invoice);
			set.Apply();

			ToggleButton switchInvoice = FindViewById<ToggleButton> (Resource.Id.switchInvoice);
			if (switchInvoice != null)
			{
				// Checked selects the full invoice URL and unchecked the metro one; setting
				// Checked in code, as the not-found popup does, fires this listener too and starts
				// a new load.
				switchInvoice.SetOnCheckedChangeListener(new OnCheckedChangedListener((isChecked) =>
					{
						string url;

						if (isChecked)
						{
							url = Configuration.getInvoiceImageFullURL(ViewModel.OrderId);
						}
						else
						{
							url = Configuration.getMetroInvoiceImageForOrder(ViewModel.OrderId);
						}

						loadInvoiceThread(url);
					}));
			}
		}

        /// <summary>
        /// Runs loadInvoice on a new thread after a 50 ms pause, keeping the network read and
        /// decode off the UI thread; each call starts a separate thread and nothing cancels an
        /// earlier one.
        /// </summary>
        private void loadInvoiceThread(string url)
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(50);
                loadInvoice(url);
            });

            thread.Start();
        }

		/// <summary>
		/// Asks the view model for the invoice from the source the toggle selects, waits on a
		/// worker thread for loading to end, writes the bytes to invoice.pdf in the external cache
		/// and offers them through a share chooser.
		/// </summary>
		private async void DownloadInvoice()
		{
			ToggleButton switchInvoice = FindViewById<ToggleButton> (Resource.Id.switchInvoice);

			// Without a toggle in the layout the remote source is used, as when it is checked.
			bool isInviceRemote = switchInvoice == null || switchInvoice.Checked;

			await ViewModel.ShowInvoice(isInviceRemote);

            await Task.Run(() =>
                {
                    // Polls every 250 ms; if IsLoading never turns false, this task never ends.
                    while(ViewModel.IsLoading)
                    {
                        Thread.Sleep(250);
                    }

                    // Nothing is shared when no bytes arrived or either offline flag is set.
                    if(ViewModel.Invoice == null || ViewModel.isOffline || BaseViewModel.isOffline)
                    {
                        return;
                    }

                    var builder = new StrictMode.VmPolicy.Builder();
                    StrictMode.SetVmPolicy(builder.Build());

                    var extDir = ExternalCacheDir;
                    var path = extDir.AbsolutePath + "/invoice.pdf";
                    System.IO.File.WriteAllBytes(path, ViewModel.Invoice);

                    var share = new Intent(Intent.ActionSend);
                    share.AddFlags(ActivityFlags.GrantReadUriPermission);

                    share.SetType("application/pdf");
                    share.PutExtra(Intent.ExtraStream, Android.Net.Uri.Parse("file://" + path));

                    share.PutExtra(Intent.ExtraSubject, "Invoice " + ViewModel.OrderId);
                    share.PutExtra(Intent.ExtraText, 

                        "Powered by Mivalin"
                    );
                    StartActivity(Intent.CreateChooser(share, "Invoice"));
                });

		}

		/// <summary>
		/// Navigates to the history screen, then clears the caches before finishing; clearCache's
		/// result is not used.
		/// </summary>
		public override void OnBackPressed ()
		{
			var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
			dispatcher.ShowViewModel(Cirrious.MvvmCross.ViewModels.MvxViewModelRequest<HistoricalTransactionsViewModel>.GetDefaultRequest());
            clearCache();
			Finish();
		}
    	
		/// <summary>
		/// Runs on a worker thread: shows the HUD, downloads and decodes the image, and hides the
		/// HUD on the UI thread whether the load succeeds or fails.
		/// </summary>
		void loadInvoice(string url) 
		{
			var hud = Mvx.Resolve<IHud> ();

			RunOnUiThread (() => {
				hud.Show("");
			});
			
            try
            {
				var cancellationTokenSource = new CancellationTokenSource ();

				var imageView = FindViewById<com.mivalin.android.core.Views.Image.ScaleImageView> (Resource.Id.invoicepdfview);

                // Get Bitmap from Url
                using Stream stream = new Java.Net.URL (url).OpenStream ();
                Bitmap bm = BitmapFactory.DecodeStream (stream);

                RunOnUiThread (() => {
                    hud.Hide ();
                    imageView.SetImageBitmap (bm);
                });

            }
			catch(System.Exception ex)
            {
				RunOnUiThread( hud.Hide );
				// Only I/O failures and out-of-memory errors lead to a popup; any other exception
				// just hides the HUD.
				if(ex is Java.IO.IOException || ex is Java.Lang.OutOfMemoryError )
				{
					ToggleButton switchInvoice = FindViewById<ToggleButton> (Resource.Id.switchInvoice);
					if (switchInvoice != null)
					{
						showMetroInvoiceNotFoundPopup(switchInvoice);
					}
					else
					{
						showInvoiceNotFoundPopup();
					}
				}
            }
        }

		/// <summary>
		/// Records which source failed from the toggle state. On the popup's answer it clears the
		/// offline flag, locks the toggle and flips it, which loads the other source. Example: the
		/// full invoice fails, invoiceNotFound is set and the toggle goes unchecked; if the metro
		/// load also fails, both flags are true and the screen goes back.
		/// </summary>
		private void showMetroInvoiceNotFoundPopup(ToggleButton switchInvoice)
		{
			SmartException exceptionToShow;
			if (switchInvoice.Checked)
			{
				invoiceNotFound = true;
				exceptionToShow = new InvoiceDownloadFailedSmartException();
			}
			else
			{
				metroInvoiceNotFound = true;
				exceptionToShow = new MetroInvoiceNotFoundSmartException();
			}
				
			var smartPopup = Mvx.Resolve<ISmartPopup>();
			smartPopup.PopupDisplayer(exceptionToShow, ViewModel, delegate(Acr.UserDialogs.PromptResult obj)
				{
					ViewModel.isOffline = false;
					switchInvoice.Enabled = false;
					switchInvoice.Checked = !switchInvoice.Checked;
					if (metroInvoiceNotFound && invoiceNotFound)
					{
						OnBackPressed();
					}
				});
		}

		/// <summary>
		/// Used when the layout has no toggle, so there is no other source to try and answering the
		/// popup goes back.
		/// </summary>
		private void showInvoiceNotFoundPopup()
		{
			var smartPopup = Mvx.Resolve<ISmartPopup>();
			smartPopup.PopupDisplayer(new InvoiceDownloadFailedSmartException(), ViewModel, delegate(Acr.UserDialogs.PromptResult obj)
				{
					ViewModel.isOffline = false;
					OnBackPressed();
				});
		}

        /// <summary>
        /// Deletes each entry directly inside the internal cache directory and the shared
        /// invoice.pdf. The result reflects only the internal entries, and any exception returns
        /// false.
        /// </summary>
        private bool clearCache()
        {
            try
            {
                bool success = true;
                // delete all cache files from app
                Java.IO.File[] files = BaseContext.CacheDir.ListFiles();
                foreach (Java.IO.File toDelete in files)
                {
                    if (!toDelete.Delete())
                    {
                        success = false;
                    }
                }
                new Java.IO.File(ExternalCacheDir.AbsolutePath + "/invoice.pdf").Delete();
                return success;
            }
            catch
            {
                return false;
            }
        }
	}
}
