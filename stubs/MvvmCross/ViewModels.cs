// Replaces MvvmCross v3 (Cirrious.MvvmCross.ViewModels/Views): view models, change notification, navigation requests, commands.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.StandIn;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.CrossCore.Core
{
	public abstract class MvxMainThreadDispatchingObject
	{
		/// <summary>Runs the action now when on the main thread, else queues it there.</summary>
		public void InvokeOnMainThread(Action action)
		{
			if (Host.IsMainThread)
				action();
			else
				Host.Post(action);
		}
	}
}

namespace Cirrious.MvvmCross.Views
{
	public interface IMvxViewDispatcher
	{
		bool ShowViewModel(MvxViewModelRequest request);
	}
}

namespace Cirrious.MvvmCross.ViewModels
{
	public interface IMvxViewModel
	{
		void Start();
	}

	public interface IMvxApplication
	{
		void Initialize();
	}

	public abstract class MvxApplication : IMvxApplication
	{
		public virtual void Initialize() { }
	}

	public interface IMvxAppStart
	{
		void Start(object hint = null);
	}

	public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public void RaisePropertyChanged<T>(Expression<Func<T>> property)
		{
			RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
		}

		/// <summary>Tells the listeners (bindings) on the main thread; an empty name means every property.</summary>
		public void RaisePropertyChanged(string propertyName)
		{
			var args = new PropertyChangedEventArgs(propertyName);
			InvokeOnMainThread(() => PropertyChanged?.Invoke(this, args));
		}

		public void RaiseAllPropertiesChanged()
		{
			RaisePropertyChanged(string.Empty);
		}
	}

	public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
	{
		/// <summary>Shows the view of <typeparamref name="TViewModel"/>; its Init gets the parameters by name.</summary>
		public void ShowViewModel<TViewModel>(IDictionary<string, string> parameterValues = null) where TViewModel : IMvxViewModel
		{
			var request = MvxViewModelRequest<TViewModel>.GetDefaultRequest();
			request.ParameterValues = parameterValues ?? request.ParameterValues;
			Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(request);
		}

		/// <summary>Finishes the activity showing <paramref name="viewModel"/>.</summary>
		public void Close(IMvxViewModel viewModel)
		{
			InvokeOnMainThread(() =>
			{
				foreach (var activity in Host.Activities.OfType<MvxActivity>().Where(a => a.ViewModel == viewModel).ToList())
					activity.Finish();
			});
		}
	}

	public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
	{
		public virtual void Start() { }
	}

	public class MvxViewModelRequest
	{
		public MvxViewModelRequest(Type viewModelType)
		{
			ViewModelType = viewModelType;
		}

		public Type ViewModelType { get; set; }

		public IDictionary<string, string> ParameterValues { get; set; } = new Dictionary<string, string>();
	}

	public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
	{
		public MvxViewModelRequest() : base(typeof(TViewModel)) { }

		public static MvxViewModelRequest GetDefaultRequest()
		{
			return new MvxViewModelRequest<TViewModel>();
		}
	}

	public interface IMvxCommand : ICommand
	{
		void Execute();
	}

	public class MvxCommand<T> : IMvxCommand
	{
		readonly Action<T> execute;

		public MvxCommand(Action<T> execute)
		{
			this.execute = execute;
		}

		// no command of the app has a condition: it can always run
		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter) => true;

		public void Execute(object parameter)
		{
			execute((T)parameter);
		}

		public void Execute()
		{
			Execute(null);
		}
	}

	public class MvxCommand : MvxCommand<object>
	{
		public MvxCommand(Action execute) : base(_ => execute()) { }
	}
}

namespace Cirrious.MvvmCross
{
	/// <summary>Makes the view model a request asks for: a new one, its Init(...) given the request's parameters by name, then Start().</summary>
	public static class MvxViewModelLoader
	{
		public static IMvxViewModel Load(MvxViewModelRequest request)
		{
			var type = request.ViewModelType;
			var viewModel = (IMvxViewModel)type.GetConstructor(Type.EmptyTypes).Invoke(BindingFlags.DoNotWrapExceptions, null, null, null);
			// Each Init parameter is matched by its own name and converted from text in this stub,
			// unlike MvvmCross, which can also fill a single class-typed Init parameter property
			// by property; here such a parameter gets null unless its type converts from a string.
			foreach (var init in type.GetMethods().Where(m => m.Name == "Init" && !m.IsStatic))
				init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, init.GetParameters().Select(p => Argument(p, request.ParameterValues)).ToArray(), null);
			// Start follows Init directly in this stub: a request carries no saved state, so no
			// ReloadState step runs between them as it can in MvvmCross.
			viewModel.Start();
			return viewModel;
		}

		static object Argument(ParameterInfo p, IDictionary<string, string> values)
		{
			if (values != null && values.TryGetValue(p.Name, out var text) && text != null)
				return TypeDescriptor.GetConverter(p.ParameterType).ConvertFromInvariantString(text);
			return p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
		}
	}
}
