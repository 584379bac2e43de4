/*
 * Application class that, when constructed, subscribes to the process-wide unhandled-exception
 * event and writes each caught exception's message and stack trace to the console; Initialize
 * registers nothing.
 */
using System;
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class ZebraApp : MvxApplication
    {
        public ZebraApp()
        {
            AppDomain.CurrentDomain.UnhandledException += this.HandleUnhandledException;
        }

        public override void Initialize()
        {
        }

        protected void HandleUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            Console.WriteLine("=BRK=BRK=BRK=276=BRK= MyHandler caught : " + e.Message + " " + e.StackTrace);
        }
    }
}
