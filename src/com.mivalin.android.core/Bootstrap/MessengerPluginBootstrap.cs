/*
 * Registers the MvvmCross Messenger plugin loader as a bootstrap action.
 */
using Cirrious.CrossCore.Plugins;

namespace com.mivalin.android.core.Bootstrap
{
    public class MessengerPluginBootstrap
        : MvxPluginBootstrapAction<Cirrious.MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }
}
