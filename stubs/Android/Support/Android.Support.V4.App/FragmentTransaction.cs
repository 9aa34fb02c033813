// Stand-in for Android Support v4: Android.Support.V4.App.FragmentTransaction, a set of fragment changes run on commit
// (on the UI thread, as Android does).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.App
{
    public partial class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        internal FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() => manager.Add(fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() =>
            {
                foreach (var old in manager.Fragments.Where(f => f.ContainerId == containerViewId && f != fragment))
                {
                    manager.Remove(old);
                }
                if (!manager.Fragments.Contains(fragment))
                {
                    manager.Add(fragment, containerViewId, tag);
                }
            });
            return this;
        }

        internal FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() => manager.Remove(fragment));
            return this;
        }

        /// <summary>The stand-in shows no animation.</summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public int Commit()
        {
            if (committed)
            {
                throw new InvalidOperationException("commit already called");
            }
            committed = true;
            manager.Enqueue(this);
            return 0;
        }

        internal void Run()
        {
            foreach (var op in ops)
            {
                op();
            }
        }
    }
}
