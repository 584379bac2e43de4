/*
 * Removes a scanned cart from the active order. RemoveCart shows the progress hud and sends a
 * remove-cart scan request, and the response callback replaces AppManager's active order with the
 * parsed order. After a two-second pause on a worker task, it hides the hud and returns to the
 * multiple-carts screen. ReportWarning lets two warning codes continue as normal responses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.CrossCore.Converters;
using Newtonsoft.Json;
using System.Threading;
using com.mivalin.devices.api;

namespace Shared
{
	public class RemoveCartViewModel : MenuViewModel
	{
		
		public bool Finished;

		public async Task RemoveCart(SmartBarcode barcode)
		{
			Mvx.Resolve<IHud>().Show("");
			var request = new ScanCartRequest(barcode.Data,ScanCartAction.Remove);
			await GeneralAsyncLoad(Configuration.getScanCartFullURL(), request, RemoveCartProcessResponse);
			
		}

		private async void RemoveCartProcessResponse(byte[] byteContent, Boolean silent)
		{

			// Finished is set before parsing, so it is true even if the body then fails to
			// deserialize.
			Finished = true;
			var responseStr = System.Text.Encoding.UTF8.GetString(byteContent);
			lock (this)
			{
				var orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseStr);

				AppManager.instance.activeOrder = orderResponse.order;
			}

			await Task.Run(() =>
            {
                // The sleep runs off the calling thread, so the hud stays up about two seconds
                // before navigation.
                Thread.Sleep(2000);
                Mvx.Resolve<IHud>().Hide();
                goBack();
            });
			

		}


		public IMvxCommand GoCancel
		{
			get
			{

				return new MvxCommand(() => goBack());
			}
		}

		void goBack()
		{

			ShowViewModel<ScanMultipleCartsViewModel>();

		}

		
		protected override bool ReportWarning(SmartException smartException,
											   Action<byte[],bool> responseStreamHandler,
											   Action<byte[],bool> errorStreamHandler,
											   byte[] byteContent ,bool silent)
		{
			if (smartException.code == SmartException.AdminServiceInactiveExceptionCode){

				// The admin-inactive warning passes through only when the stored attribute for
				// that code is true; otherwise it falls to the base handling. Unboxing throws if
				// the stored object is null or is not a bool.
				if ((bool)AppManager.instance.GetObjectFromAdditionalAttributes(smartException.code.ToString())){
					
					responseStreamHandler(byteContent,silent);
				
					return true;
				}
			}
			else if (smartException.code == SmartException.OrderWithoutCartExceptionCode){
				
				// The order-without-cart warning is always handed to the normal response handler
				// on this screen.
				responseStreamHandler(byteContent,silent);
			
				return true;
			}
			
			{
				return base.ReportWarning(smartException,responseStreamHandler,errorStreamHandler,byteContent,silent);
			}
		}
		
		/// <summary>
		/// Left empty, so this screen subscribes to no messages.
		/// </summary>
		public override void SubscribeMessenger()
		{
			
		}

	}
}
