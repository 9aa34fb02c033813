// Stand-in for Android Support v4: Android.Support.V4.App.FragmentManager, the fragments of an activity (or of a
// parent fragment): runs committed transactions on the UI thread and moves each fragment through its lifecycle
// as far as its host has gone, in Android's order.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class FragmentManager : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;

        readonly FragmentActivity activity;
        readonly Fragment parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        int state;
        bool executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
        }

        /// <summary>The fragments added, in the order they were added.</summary>
        internal IList<Fragment> Fragments => added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag && tag != null);

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            Host.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            if (executing || pending.Count == 0)
            {
                return false;
            }
            executing = true;
            try
            {
                while (pending.Count > 0)
                {
                    var t = pending[0];
                    pending.RemoveAt(0);
                    t.Run();
                }
            }
            finally
            {
                executing = false;
            }
            return true;
        }

        internal void Add(Fragment f, int containerId, string tag)
        {
            if (added.Contains(f))
            {
                throw new InvalidOperationException("Fragment already added: " + f);
            }
            f.ContainerId = containerId;
            f.Tag = tag ?? f.Tag;
            f.Removing = false;
            added.Add(f);
            MoveToState(f, state);
        }

        internal void Remove(Fragment f)
        {
            if (!added.Remove(f))
            {
                return;
            }
            f.Removing = true;
            MoveToState(f, Initializing);
            if (f.HasOptionsMenu)
            {
                activity.InvalidateOptionsMenu();
            }
        }

        /// <summary>The host (activity or parent fragment) reached a state: every fragment follows.</summary>
        internal void DispatchState(int newState)
        {
            state = newState;
            if (newState >= ActivityCreated)
            {
                ExecutePendingTransactions();
            }
            foreach (var f in added.ToArray())
            {
                MoveToState(f, newState);
            }
        }

        /// <summary>The host saves its state: each fragment (and its children) saves its own.</summary>
        internal void DispatchSaveInstanceState()
        {
            foreach (var f in added.ToArray())
            {
                f.OnSaveInstanceState(new Android.OS.Bundle());
                f.ChildManagerIfAny?.DispatchSaveInstanceState();
            }
        }

        void MoveToState(Fragment f, int target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case Initializing:
                        f.Activity = activity;
                        f.FragmentManager = this;
                        f.ParentFragment = parent;
                        f.OnCreate(null);
                        break;
                    case Created:
                        var container = f.ContainerId != 0 ? FindContainer(f.ContainerId) : null;
                        if (f.ContainerId != 0 && container == null)
                        {
                            throw new InvalidOperationException("No view found for id 0x" + f.ContainerId.ToString("x") + " (" + ResourceTable.Name(f.ContainerId) + ") for fragment " + f);
                        }
                        f.View = f.PerformCreateView(container);
                        if (f.View != null)
                        {
                            if (container != null)
                            {
                                container.AddView(f.View);
                            }
                            f.OnViewCreated(f.View, null);
                        }
                        f.PerformActivityCreated();
                        f.OnViewStateRestored(null);
                        break;
                    case ActivityCreated:
                        f.PerformStart();
                        break;
                    case Started:
                        f.OnResume();
                        break;
                }
                f.State++;
                f.ChildManagerIfAny?.DispatchState(f.State);
            }
            while (f.State > target)
            {
                f.ChildManagerIfAny?.DispatchState(f.State - 1);
                switch (f.State)
                {
                    case Resumed:
                        f.OnPause();
                        break;
                    case Started:
                        f.PerformStop();
                        break;
                    case ActivityCreated:
                        f.PerformDestroyView();
                        if (f.View != null && f.View.Parent is ViewGroup p)
                        {
                            p.RemoveView(f.View);
                        }
                        f.View = null;
                        break;
                    case Created:
                        f.OnDestroy();
                        f.OnDetach();
                        f.Activity = null;
                        f.FragmentManager = null;
                        break;
                }
                f.State--;
            }
        }

        ViewGroup FindContainer(int id) => (parent != null ? parent.View?.FindViewById(id) : activity.FindViewById(id)) as ViewGroup;

        /// <summary>The fragments shown with an options menu, children after their parent.</summary>
        internal IEnumerable<Fragment> MenuFragments()
        {
            foreach (var f in added.ToArray())
            {
                if (f.State >= Created)
                {
                    if (f.HasOptionsMenu)
                    {
                        yield return f;
                    }
                    if (f.ChildManagerIfAny != null)
                    {
                        foreach (var c in f.ChildManagerIfAny.MenuFragments())
                        {
                            yield return c;
                        }
                    }
                }
            }
        }
    }
}
