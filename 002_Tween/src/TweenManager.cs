/*
 * Keeps a registry of tweens grouped by target object and advances them every time Update is
 * called. AddTween finds or creates the target's entry, resolves the time mode, registers the
 * tween and then starts it. Update walks every target and every tween with MutableList cursors,
 * steps each tween by scaled or unscaled frame time, and removes finished tweens in place. Removal
 * always stops the tween, and a target entry is dropped as soon as its last tween is gone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tween
{
    /// <summary>
    /// Tween manager
    /// </summary>
    public sealed class TweenManager
    {
        /// <summary>
        /// List that can be modified when an enumeration is in progress
        /// </summary>
        internal class MutableList<T> : List<T>
        {
            /// <summary>
            /// Cursor of the running enumeration; -1 means before the first item or idle, so the
            /// first NextItem lands on index 0.
            /// </summary>
            private int _currentIndex = -1;

            /// <summary>
            /// Returns the index of the current item
            /// </summary>
            public int CurrentIndex
            {
                get { return _currentIndex; }
            }

            /// <summary>
            /// Begin an enumeration
            /// </summary>
            public void BeginEnum()
            {
                _currentIndex = -1;
            }

            /// <summary>
            /// Moves to the next item
            /// </summary>
            public bool NextItem(out T item)
            {
                // Pre-increments the cursor, so each call yields the next item; past the end it
                // returns false with a default item.
                if ((++_currentIndex) >= Count)
                {
                    item = default(T);
                    return false;
                }
                else
                {
                    item = this[_currentIndex];
                    return true;
                }
            }

            /// <summary>
            /// Ends an enumeration
            /// </summary>
            public void EndEnum()
            {
                _currentIndex = -1;
            }

            public new void Remove(T item)
            {
                int index = IndexOf(item);
                if (index >= 0)
                    RemoveAt(index);
            }

            /// <summary>
            /// Shifts the cursor back when an item at or before it is removed. Example: cursor 2,
            /// RemoveAt(1) sets it to 1, so the next NextItem reads index 2, which now holds the
            /// item that was at 3. These methods hide rather than override the List&lt;T&gt; ones,
            /// so the adjustment only happens when called through a MutableList reference.
            /// </summary>
            public new void RemoveAt(int index)
            {
                base.RemoveAt(index);
                if (index <= _currentIndex)
                    _currentIndex--;
            }

            /// <summary>
            /// Resetting the cursor makes a running NextItem loop end on its next call, since Count
            /// is then 0.
            /// </summary>
            public new void Clear()
            {
                _currentIndex = -1;
                base.Clear();
            }
        }

        /// <summary>
        /// One entry per distinct target, holding all of that target's tweens.
        /// </summary>
        private class TargetEntry
        {
            public ITarget Target;
            public MutableList<TweenEntry> Tweens = new MutableList<TweenEntry>();

            public TargetEntry()
            {
            }

            public void Clear()
            {
                Tweens.Clear();
                Target = null;
            }
        }

        /// <summary>
        /// The time mode stored here is always resolved, so it is never TimeMode.Default.
        /// </summary>
        private struct TweenEntry
        {
            public BaseTween Tween;
            public TimeMode TimeMode;
        }

        //--------------------------------------------------------------------

        public bool IgnoreTimeScaleByDefault;

        /// <summary>
        /// Created lazily on first access to Instance.
        /// </summary>
        private static TweenManager _instance = null;
        public static TweenManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TweenManager();
                return _instance;
            }
        }

        /// <summary>
        /// Targets in insertion order; MutableList lets Update remove entries while iterating.
        /// </summary>
        private MutableList<TargetEntry> _targets = new MutableList<TargetEntry>();

        public TweenManager()
        {
        }

        /// <summary>
        /// Linear search comparing by reference, since == on an interface type is not overloaded.
        /// </summary>
        private int IndexOfTargetEntry(ITarget target)
        {
            for (int i = 0; i < _targets.Count; i++)
            {
                if (_targets[i].Target == target)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns only the first tween carrying the tag, so duplicate tags are removed one per
        /// call.
        /// </summary>
        private int IndexOfTweenEntry(int targetEntryIdx, int tweenTag)
        {
            var entry = _targets[targetEntryIdx];
            for (int i = 0; i < entry.Tweens.Count; i++)
            {
                if (entry.Tweens[i].Tween.Tag == tweenTag)
                    return i;
            }
            return -1;
        }

        private int IndexOfTweenEntry(int targetEntryIdx, BaseTween tween)
        {
            var entry = _targets[targetEntryIdx];
            for (int i = 0; i < entry.Tweens.Count; i++)
            {
                if (entry.Tweens[i].Tween == tween)
                    return i;
            }
            return -1;
        }

        public void AddTween(ITarget target, BaseTween tween, TimeMode timeMode = TimeMode.Default)
        {
            TargetEntry targetEntry = null;
            int index = IndexOfTargetEntry(target);
            if (index < 0)
            {
                targetEntry = new TargetEntry();
                targetEntry.Target = target;
                _targets.Add(targetEntry);
            }
            else
            {
                targetEntry = _targets[index];
            }

            // Default becomes UnscaledTime or SimpleTime depending on IgnoreTimeScaleByDefault at
            // the moment of adding.
            if (timeMode == TimeMode.Default)
                timeMode = IgnoreTimeScaleByDefault ? TimeMode.UnscaledTime : TimeMode.SimpleTime;
            targetEntry.Tweens.Add(new TweenEntry()
            {
                Tween = tween,
                TimeMode = timeMode
            });
            
            // The tween is started only after it is registered, so it is already in the list when
            // Start runs.
            tween.Start(target);
        }

        public void RemoveTween(ITarget target, int tweenTag)
        {
            int targetIdx = IndexOfTargetEntry(target);
            if (targetIdx < 0)
                return;
            
            int tweenIdx = IndexOfTweenEntry(targetIdx, tweenTag);
            if (tweenIdx < 0)
                return;
            
            RemoveTween(targetIdx, tweenIdx);
        }

        public void RemoveTween(ITarget target, BaseTween tween)
        {
            int targetIdx = IndexOfTargetEntry(target);
            if (targetIdx < 0)
                return;

            int tweenIdx = IndexOfTweenEntry(targetIdx, tween);
            if (tweenIdx < 0)
                return;

            RemoveTween(targetIdx, tweenIdx);
        }

        public void RemoveTarget(ITarget target)
        {
            int targetIdx = IndexOfTargetEntry(target);
            if (targetIdx < 0)
                return;

            // Every tween is stopped before the lists are cleared and the target entry removed.
            MutableList<TweenEntry> tweens = _targets[targetIdx].Tweens;
            for (int i = 0; i < tweens.Count; i++)
                tweens[i].Tween.Stop();
            tweens.Clear();
            _targets.RemoveAt(targetIdx);
        }

        /// <summary>
        /// Shared removal path: stop, remove, then drop the target entry once it is empty, so no
        /// empty entries remain.
        /// </summary>
        private void RemoveTween(int targetEntryIdx, int tweenIdx)
        {
            var targetEntry = _targets[targetEntryIdx];
            targetEntry.Tweens[tweenIdx].Tween.Stop();
            targetEntry.Tweens.RemoveAt(tweenIdx);
            if (targetEntry.Tweens.Count == 0)
            {
                targetEntry.Clear();
                _targets.RemoveAt(targetEntryIdx);
            }
        }

        internal void Update()
        {
            // Nothing to step when no tweens are registered.
            if (_targets.Count == 0)
                return;

            TargetEntry targetEntry = null;

            _targets.BeginEnum();
            while (_targets.NextItem(out targetEntry))
            {
                TweenEntry entry;
                MutableList<TweenEntry> tweens = targetEntry.Tweens;

                tweens.BeginEnum();
                while (tweens.NextItem(out entry))
                {
                    // UnscaledTime tweens use Time.unscaledDeltaTime; all others use
                    // Time.deltaTime.
                    entry.Tween.Step(entry.TimeMode == TimeMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
                    if (entry.Tween.Done)
                        RemoveTween(_targets.CurrentIndex, tweens.CurrentIndex);
                }
                tweens.EndEnum();
            }
            _targets.EndEnum();
        }
    }
}
