// A stand-in for the Android host: fragments. A committed transaction runs on the main thread: a fragment
// put into a container is created, its OnCreateView view is put into the container view (by id) in place
// of the fragment that was there.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
	public class Fragment : Java.Lang.Object
	{
		public View View { get; internal set; }

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity activity;
		readonly Dictionary<int, Fragment> byContainer = new Dictionary<int, Fragment>();

		internal FragmentManager(Activity activity) { this.activity = activity; }

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		internal void Replace(int containerViewId, Fragment fragment)
		{
			var container = activity.FindViewById<ViewGroup>(containerViewId)
				?? throw new InvalidOperationException("no container view " + ResourceTable.IdName(containerViewId) + " for the fragment");
			if (byContainer.TryGetValue(containerViewId, out var old) && old.View != null)
				container.RemoveView(old.View);
			byContainer[containerViewId] = fragment;
			fragment.OnCreate(null);
			fragment.View = fragment.OnCreateView(LayoutInflater.From(activity), container, null);
			if (fragment.View != null)
				container.AddView(fragment.View);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Action> operations = new List<Action>();

		internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			operations.Add(() => manager.Replace(containerViewId, fragment));
			return this;
		}

		public int Commit()
		{
			var run = operations.ToArray();
			Host.Post(() => { foreach (var op in run) op(); });
			return 0;
		}
	}
}
