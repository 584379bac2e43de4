/*
 * Turns a message type name from a binding into a command; each run builds that message and
 * publishes it on the messenger.
 */
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Globalization;
using System.Windows.Input;

namespace Shared
{
	public class MessageToCommandValueConverter : MvxValueConverter<string, ICommand>
	{
		protected override ICommand Convert(string typeName, Type targetType, object parameter, CultureInfo culture)
		{
			return new MvxCommand (() => {
				var messenger = Mvx.Resolve<IMvxMessenger> ();
				// Type.GetType needs an assembly-qualified name unless the type is in this
				// assembly or the core library. The type needs a (sender, parameter) constructor,
				// like DeleteItemMessage.
				var message = (MvxMessage)Activator.CreateInstance(System.Type.GetType(typeName), new object[] { this,  parameter});
				messenger.Publish (message);
			});
		}
	}

}
