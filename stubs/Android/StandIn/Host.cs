// A stand-in for the Android host: the app's one main thread (a queue that whoever hosts the app pumps),
// the activity stack whose top is what the screen shows, the dialogs and toasts on that screen, and the
// commands a user gives it (tap, type, back, answer, row). Not an Android API: the host program and the
// tests drive the app through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
	public static class Host
	{
		class Work { public long Due; public long Seq; public Action Action; }

		static readonly object gate = new object();
		static readonly List<Work> queue = new List<Work>();
		static long seq;
		static int operations;
		static Assembly appAssembly;

		public static readonly List<Activity> Activities = new List<Activity>();
		public static readonly List<Dialog> Dialogs = new List<Dialog>();
		public static readonly List<string> Toasts = new List<string>();
		public static readonly List<Intent> SentIntents = new List<Intent>();
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>A line such as "Loading..." that a progress indicator puts on the screen; null when none.</summary>
		public static string Loading { get; set; }

		public static Thread MainThread { get; private set; }

		public static bool IsMainThread => MainThread == null || Thread.CurrentThread == MainThread;

		public static Activity TopActivity
		{
			get { lock (gate) return Activities.LastOrDefault(a => !a.IsFinishing) ?? Activities.LastOrDefault(); }
		}

		public static Assembly AppAssembly
		{
			get
			{
				if (appAssembly == null)
					appAssembly = AppDomain.CurrentDomain.GetAssemblies()
						.FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Any(n => n.StartsWith("layout/")));
				return appAssembly;
			}
			set { appAssembly = value; }
		}

		// ---- the main thread -------------------------------------------------------------------------

		// Each Reset starts a new run of the app; work posted, handlers and requests begun by an earlier run (its threads
		// and timers carry its number in their execution context) are dropped, as when that process was killed.
		static int run;
		static readonly AsyncLocal<int> flow = new AsyncLocal<int>();
		static bool Stale => flow.Value != Volatile.Read(ref run);

		public static void Post(Action action, long delayMillis = 0)
		{
			if (!Stale)
				Enqueue(action, delayMillis);
		}

		static void Enqueue(Action action, long delayMillis)
		{
			lock (gate)
			{
				queue.Add(new Work { Due = Environment.TickCount64 + Math.Max(0, delayMillis), Seq = seq++, Action = action });
				Monitor.PulseAll(gate);
			}
		}

		internal static void OperationStarted() { Interlocked.Increment(ref operations); }
		internal static void OperationCompleted() { Interlocked.Decrement(ref operations); }
		static int settled;

		// HTTP requests in flight, answers read in full (from HttpClient's own events): the app is busy until they are in.
		static int requests;
		static readonly HttpEvents httpEvents = new HttpEvents();

		class HttpEvents : System.Diagnostics.Tracing.EventListener
		{
			protected override void OnEventSourceCreated(System.Diagnostics.Tracing.EventSource source)
			{
				if (source.Name == "System.Net.Http")
					EnableEvents(source, System.Diagnostics.Tracing.EventLevel.Informational);
			}

			protected override void OnEventWritten(System.Diagnostics.Tracing.EventWrittenEventArgs e)
			{
				if (Stale)
					return;
				if (e.EventName == "RequestStart")
					Interlocked.Increment(ref requests);
				else if (e.EventName == "RequestStop")
					Interlocked.Decrement(ref requests);
			}
		}

		/// <summary>
		/// Runs the main-thread queue on the calling thread until the app is idle: nothing due, nothing posted for
		/// <paramref name="quietMillis"/>, and no async handler still running (unless a dialog waits for the user).
		/// Work delayed by more than <paramref name="maxDelayMillis"/> is left for a later pump.
		/// </summary>
		public static void Pump(int quietMillis = 150, int timeoutMillis = 30000, int maxDelayMillis = 3000)
		{
			MainThread = Thread.CurrentThread;
			var previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(new MainThreadSynchronizationContext());
			try
			{
				long start = Environment.TickCount64, lastWork = start;
				while (true)
				{
					Work next = null;
					long now = Environment.TickCount64;
					lock (gate)
					{
						var due = queue.Where(w => w.Due <= now).OrderBy(w => w.Due).ThenBy(w => w.Seq).FirstOrDefault();
						if (due != null)
						{
							queue.Remove(due);
							next = due;
						}
					}
					if (next != null)
					{
						Run(next.Action);
						lastWork = Environment.TickCount64;
						continue;
					}
					long quiet = now - lastWork;
					long? nextDue;
					lock (gate) nextDue = queue.Count == 0 ? (long?)null : queue.Min(w => w.Due);
					bool waitsForDelayed = nextDue.HasValue && nextDue.Value - now <= maxDelayMillis;
					bool busy = Volatile.Read(ref requests) > 0
						|| Volatile.Read(ref operations) > settled && Dialogs.Count == 0 && quiet < 3000 && now - start < 6000;
					if (!waitsForDelayed && !busy && quiet >= quietMillis)
					{
						// handlers still running 3 s after the last work (or 6 s into the pump: a screen's endless animation loop),
						// no dialog open, wait on tasks that never end (the app's custom dialogs never complete Acr's
						// AlertAsync/ConfirmAsync): later pumps don't wait for them again
						settled = Dialogs.Count == 0 ? Volatile.Read(ref operations) : Math.Min(settled, Volatile.Read(ref operations));
						break;
					}
					if (now - start > timeoutMillis)
						break;
					lock (gate)
					{
						int wait = nextDue.HasValue ? (int)Math.Clamp(nextDue.Value - now, 1, 10) : 10;
						Monitor.Wait(gate, wait);
					}
				}
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				lock (gate) Errors.Add(e);
				Console.Error.WriteLine("main thread: " + e);
			}
		}

		class MainThreadSynchronizationContext : SynchronizationContext
		{
			// a continuation is posted from whichever thread completed its task: the context, not that thread, tells its run
			readonly int of = Volatile.Read(ref run);
			bool Stale => of != Volatile.Read(ref run);

			public override void Post(SendOrPostCallback d, object state) { if (!Stale) Enqueue(() => d(state), 0); }

			public override void Send(SendOrPostCallback d, object state)
			{
				if (IsMainThread) d(state);
				else if (!Stale)
				{
					using (var done = new ManualResetEventSlim())
					{
						Enqueue(() => { try { d(state); } finally { done.Set(); } }, 0);
						done.Wait();
					}
				}
			}

			public override void OperationStarted() { if (!Stale) Host.OperationStarted(); }
			public override void OperationCompleted() { if (!Stale) Host.OperationCompleted(); }
			public override SynchronizationContext CreateCopy() { return this; }
		}

		// ---- the activity stack ----------------------------------------------------------------------

		/// <summary>Starts the app as the launcher does: its Activity marked MainLauncher, then pumps.</summary>
		public static Activity Launch(Assembly app = null, Type launcher = null)
		{
			if (app != null)
				AppAssembly = app;
			launcher = launcher ?? AppAssembly.GetTypes().First(t =>
				t.GetCustomAttributes<ActivityAttribute>(false).Any(a => a.MainLauncher) && !t.IsAbstract);
			Application.Context.StartActivity(new Intent(Application.Context, launcher));
			Pump();
			return TopActivity;
		}

		internal static void StartActivity(Intent intent)
		{
			if (intent.ComponentType == null)
			{
				lock (gate) SentIntents.Add(intent);
				return;
			}
			Post(() =>
			{
				var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
				activity.Intent = intent;
				Activity previous;
				lock (gate) previous = Activities.LastOrDefault();	// the one on the screen, also when it is finishing (start, then finish)
				if (previous?.State == "Resumed")
					previous.PerformPause();
				lock (gate) Activities.Add(activity);
				activity.PerformCreate();
				activity.PerformStart();
				activity.PerformResume();
				if (previous != null && !previous.IsFinishing)
					previous.PerformStop();
			});
		}

		internal static void FinishActivity(Activity activity)
		{
			Post(() =>
			{
				bool wasTop;
				lock (gate)
				{
					if (!Activities.Contains(activity))
						return;
					wasTop = Activities.Last() == activity;
					Activities.Remove(activity);
					Dialogs.RemoveAll(d => d.OwnerActivity == activity);
				}
				if (wasTop)
				{
					activity.PerformPause();
					var below = TopActivity;
					if (below != null && !below.IsFinishing)
					{
						below.PerformRestart();
						below.PerformStart();
						below.PerformResume();
					}
				}
				activity.PerformStop();
				activity.PerformDestroy();
			});
		}

		/// <summary>Forgets every activity, dialog, queued work, preference and service: a fresh process.</summary>
		public static void Reset()
		{
			lock (gate)
			{
				queue.Clear();
				Activities.Clear();
				Dialogs.Clear();
				Toasts.Clear();
				SentIntents.Clear();
				Errors.Clear();
				Loading = null;
				operations = settled = requests = 0;
				flow.Value = ++run;
			}
			ResetRequested?.Invoke();
		}

		/// <summary>Raised by <see cref="Reset"/> so that process-wide state (preferences, IoC) can clear itself.</summary>
		public static event Action ResetRequested;

		// ---- the screen ------------------------------------------------------------------------------

		public static View ContentOf(Activity activity) => activity?.Window?.DecorView;

		/// <summary>The dialogs on the screen: those of the top activity (a dialog shows over its own activity only).</summary>
		public static List<Dialog> VisibleDialogs
		{
			get
			{
				var top = TopActivity;
				lock (gate) return Dialogs.Where(d => d.OwnerActivity == null || d.OwnerActivity == top).ToList();
			}
		}

		public static Dialog TopDialog => VisibleDialogs.LastOrDefault();

		/// <summary>The top screen as text: the activity's view tree, an open dialog, toasts and the loading line.</summary>
		public static string Describe(bool clearToasts = true)
		{
			var sb = new StringBuilder();
			var top = TopActivity;
			if (top == null)
				sb.AppendLine("(no activity: the app is closed)");
			else
			{
				sb.AppendLine("== " + top.GetType().Name + " ==");
				DescribeView(sb, ContentOf(top), 0);
			}
			foreach (var dialog in VisibleDialogs)
			{
				sb.AppendLine("-- dialog --");
				dialog.Describe(sb);
			}
			lock (gate)
			{
				foreach (var toast in Toasts)
					sb.AppendLine("toast: " + toast);
				if (clearToasts)
					Toasts.Clear();
			}
			if (Loading != null)
				sb.AppendLine("loading: " + Loading);
			return sb.ToString();
		}

		internal static void DescribeView(StringBuilder sb, View view, int depth)
		{
			if (view == null)
				return;
			string line = view.DescribeSelf();
			bool shown = line != null;
			if (shown)
				sb.Append(' ', depth * 2).AppendLine(line);
			if (view.Visibility != ViewStates.Visible)
				return;
			foreach (var child in view.DescribedChildren())
				DescribeView(sb, child, shown ? depth + 1 : depth);
		}

		// ---- user commands ---------------------------------------------------------------------------

		/// <summary>The view with this id name on the screen: the top dialog first, then the top activity.</summary>
		public static View Find(string idName)
		{
			int id = ResourceTable.IdOf(idName);
			foreach (var dialog in VisibleDialogs.AsEnumerable().Reverse())
			{
				var found = dialog.FindViewById(id);
				if (found != null)
					return found;
			}
			return ContentOf(TopActivity)?.FindViewById(id);
		}

		static View Require(string idName)
		{
			var view = Find(idName);
			if (view == null)
				throw new ArgumentException("no view '" + idName + "' on the screen");
			var dialogs = VisibleDialogs;
			if (dialogs.Any(d => d.Modal) && !dialogs.Any(d => d.Window.DecorView.Descendants().Contains(view)))
				throw new InvalidOperationException("a dialog covers '" + idName + "': answer it or go back");
			for (var v = view; v != null; v = v.Parent as View)
				if (v.Visibility != ViewStates.Visible)
					throw new InvalidOperationException("'" + idName + "' is not shown: a device can't touch it");
			return view;
		}

		public static void Tap(string idName)
		{
			var view = Require(idName);
			Post(() => view.PerformClick());
			Pump();
		}

		public static void Type(string idName, string text)
		{
			var view = Require(idName) as TextView ?? throw new ArgumentException("'" + idName + "' takes no text");
			Post(() => { view.RequestFocus(); view.Text = text; });
			Pump();
		}

		public static void Back()
		{
			var dialog = TopDialog;
			Post(() =>
			{
				if (dialog != null)
					dialog.Cancel();
				else if (!(ContentOf(TopActivity)?.Descendants().Any(v => v.HandleBack()) ?? false))
					TopActivity?.OnBackPressed();
			});
			Pump();
		}

		/// <summary>Presses the button with this text in the top dialog.</summary>
		public static void Answer(string buttonText)
		{
			var dialog = TopDialog ?? throw new InvalidOperationException("no dialog on the screen");
			bool pressed = true;
			Post(() => pressed = dialog.Press(buttonText));
			Pump();
			if (!pressed)
				throw new ArgumentException("the dialog has no button '" + buttonText + "'");
		}

		/// <summary>Taps row <paramref name="n"/> (from 0) of the list with this id name.</summary>
		public static void Row(string listIdName, int n)
		{
			var list = Require(listIdName);
			Post(() => list.PerformRowClick(n));
			Pump();
		}

		/// <summary>Runs the app's scheduled job now, as the system does when its time comes (adb shell cmd jobscheduler run).</summary>
		public static void RunJob(int jobId)
		{
			Post(() => Android.App.Job.JobScheduler.Instance.Run(jobId));
			Pump();
		}
	}
}
