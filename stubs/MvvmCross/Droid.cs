// Replaces MvvmCross v3 on Android (Cirrious.*.Droid.*): the setup, the presenter that starts a view model's Activity, MvxActivity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.CrossCore.Exceptions;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.CrossCore.Droid.Platform
{
	public interface IMvxAndroidCurrentTopActivity
	{
		Activity Activity { get; }
	}

	class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
	{
		public Activity Activity => Host.TopActivity;
	}
}

namespace Cirrious.CrossCore.Droid.Views
{
	/// <summary>
	/// Shows a view model by starting the app's Activity whose (most derived) ViewModel property is of its type; the request
	/// waits in a table under a key the intent carries.
	/// </summary>
	public class MvxAndroidViewPresenter : IMvxViewDispatcher
	{
		const string RequestExtra = "MvxLaunchData";
		static readonly Dictionary<string, MvxViewModelRequest> requests = new Dictionary<string, MvxViewModelRequest>();
		static readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();

		public bool ShowViewModel(MvxViewModelRequest request)
		{
			var key = Guid.NewGuid().ToString();
			lock (requests) requests[key] = request;
			Application.Context.StartActivity(new Intent(Application.Context, ViewFor(request.ViewModelType)).PutExtra(RequestExtra, key));
			return true;
		}

		/// <summary>The request the activity was started with; for a plain intent, a default request for its ViewModel type.</summary>
		public static MvxViewModelRequest RequestFor(Activity activity)
		{
			var key = activity.Intent?.GetStringExtra(RequestExtra);
			lock (requests)
				if (key != null && requests.Remove(key, out var request))
					return request;
			return new MvxViewModelRequest(ViewModelTypeOf(activity.GetType()));
		}

		static Type ViewModelTypeOf(Type activityType)
		{
			for (var t = activityType; t != null; t = t.BaseType)
			{
				var property = t.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null)
					return property.PropertyType;
			}
			return null;
		}

		static Type ViewFor(Type viewModelType)
		{
			lock (views)
			{
				if (!views.TryGetValue(viewModelType, out var view))
					views[viewModelType] = view = Mvx.Types.FirstOrDefault(t => t.IsSubclassOf(typeof(Activity)) && !t.IsAbstract && ViewModelTypeOf(t) == viewModelType)
						?? throw new MvxException("No Activity has a ViewModel of type " + viewModelType.FullName);
				return view;
			}
		}
	}
}

namespace Cirrious.MvvmCross.Droid.Platform
{
	/// <summary>
	/// The app's setup: the first MvxActivity of the process creates the app's (only) subclass with the application context
	/// and runs <see cref="Initialize"/> once.
	/// </summary>
	public abstract class MvxAndroidSetup
	{
		static MvxAndroidSetup instance;

		protected MvxAndroidSetup(Context applicationContext)
		{
			ApplicationContext = applicationContext;
		}

		protected Context ApplicationContext { get; }

		protected abstract IMvxApplication CreateApp();

		/// <summary>Runs last, after the app's Initialize.</summary>
		protected virtual void InitializeLastChance() { }

		/// <summary>Registers the framework's services, loads the plugins of the app's bootstrap classes, initializes the app.</summary>
		public virtual void Initialize()
		{
			Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
			Mvx.RegisterSingleton<IMvxViewDispatcher>(new MvxAndroidViewPresenter());
			foreach (var type in GetType().Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IMvxBootstrapAction).IsAssignableFrom(t)))
				((IMvxBootstrapAction)Activator.CreateInstance(type)).Run();
			CreateApp().Initialize();
			InitializeLastChance();
		}

		internal static void EnsureInitialized(Context applicationContext)
		{
			if (instance != null)
				return;
			var type = Mvx.Types.FirstOrDefault(t => t.IsSubclassOf(typeof(MvxAndroidSetup)) && !t.IsAbstract)
				?? throw new MvxException("The app has no MvxAndroidSetup subclass");
			instance = (MvxAndroidSetup)Activator.CreateInstance(type, applicationContext);
			instance.Initialize();
		}

		internal static void Forget()
		{
			instance = null;
		}
	}
}

namespace Cirrious.MvvmCross.Droid.Views
{
	/// <summary>An Activity showing a view model: made on create from its request, set as the data context of its bindings.</summary>
	public class MvxActivity : Activity, IMvxBindingContextOwner
	{
		public MvxActivity()
		{
			BindingContext = new MvxAndroidBindingContext(this);
		}

		public MvxAndroidBindingContext BindingContext { get; }

		MvxBindingContext IMvxBindingContextOwner.BindingContext => BindingContext;

		public IMvxViewModel ViewModel
		{
			get { return BindingContext.DataContext as IMvxViewModel; }
			set
			{
				BindingContext.DataContext = value;
				OnViewModelSet();
			}
		}

		protected virtual void OnViewModelSet() { }

		// also callable where the extension's namespace is not imported
		public MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>() => new MvxFluentBindingDescriptionSet<TTarget, TSource>(this);

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			MvxAndroidSetup.EnsureInitialized(ApplicationContext);
			ViewModel = MvxViewModelLoader.Load(MvxAndroidViewPresenter.RequestFor(this));
		}

		/// <summary>Inflates the layout binding its `local:MvxBind` attributes to the view model.</summary>
		public override void SetContentView(int layoutResID)
		{
			SetContentView(BindingContext.BindingInflate(layoutResID, null));
		}

		protected override void OnDestroy()
		{
			BindingContext.ClearAllBindings();
			base.OnDestroy();
		}
	}
}
