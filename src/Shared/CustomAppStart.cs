/*
 * App-start object that MvvmCross calls with an optional hint; Start does no navigation, so
 * nothing is shown through it.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;

namespace Shared { 
    public class CustomAppStart : MvxNavigatingObject, IMvxAppStart
    {
        public CustomAppStart()
        {
        }

        public void Start(object hint = null) //could be null
        {
        }
    }
}
