// Replaces the MvvmCross v3 Messenger and WebBrowser plugins (Cirrious.MvvmCross.Plugins.*).
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
	public abstract class MvxMessage
	{
		protected MvxMessage(object sender)
		{
			Sender = sender;
		}

		public object Sender { get; private set; }
	}

	public sealed class MvxSubscriptionToken
	{
	}

	public interface IMvxMessenger
	{
		MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
		void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
		void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
		int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
	}

	/// <summary>Delivers each message, on the publishing thread, to the subscribers of its exact type.</summary>
	class MvxMessengerHub : IMvxMessenger
	{
		readonly List<(MvxSubscriptionToken Token, Type Type, Action<MvxMessage> Deliver)> subscriptions = new List<(MvxSubscriptionToken, Type, Action<MvxMessage>)>();

		public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
		{
			var token = new MvxSubscriptionToken();
			// The delivery action is held strongly until Unsubscribe in this stub, unlike
			// MvvmCross, whose default subscription is weak and ends once its token is collected.
			lock (subscriptions) subscriptions.Add((token, typeof(TMessage), m => deliveryAction((TMessage)m)));
			return token;
		}

		public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
		{
			lock (subscriptions) subscriptions.RemoveAll(s => s.Token == token);
		}

		public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
		{
			List<(MvxSubscriptionToken Token, Type Type, Action<MvxMessage> Deliver)> receivers;
			lock (subscriptions) receivers = subscriptions.Where(s => s.Type == message.GetType()).ToList();
			foreach (var receiver in receivers)
				receiver.Deliver(message);
		}

		public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
		{
			lock (subscriptions) return subscriptions.Count(s => s.Type == typeof(TMessage));
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public void EnsureLoaded()
		{
			Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
		}
	}
}

namespace Cirrious.MvvmCross.Plugins.WebBrowser
{
	/// <summary>The app loads this plugin but never asks for its service (IMvxWebBrowserTask), so loading registers nothing.</summary>
	public class PluginLoader : IMvxPluginLoader
	{
		public void EnsureLoaded() { }
	}
}
