/*
 * Keeps an actor's list of behaviors and runs them each tick through a shared set of handlers.
 * Behave offers every active behavior to each handler in the static Handlers list that accepts it.
 * It then moves queued additions into the list and lets every handler end the tick. Add routes a
 * new behavior by kind: a status behavior whose exact type is already present or queued extends
 * the existing one instead, and a replacement behavior is put in place of the behavior it
 * supersedes. Everything else waits in BehaviorsToAddToRanger. CleanUp removes expired behaviors
 * and reactivates whatever they had replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformDataLibrary.Interfaces;
using Microsoft.Xna.Framework;
using RangerWars;


namespace PlatformDataLibrary
{
    public class BehaviorController: List <IBehavior>
    {
        /// <summary>
        /// CheckforPreexisting also searches this queue, so a status behavior added earlier in the
        /// same tick but not yet merged still counts as present.
        /// </summary>
        public List<IBehavior> BehaviorsToAddToRanger = new List<IBehavior>();
        /// <summary>
        /// Shared by every controller, and must be assigned before UpdateHandlers, FinishHandlers
        /// or Behave run, since each of them iterates it directly.
        /// </summary>
        public static List<IHandler> Handlers;

        public static void UpdateHandlers(IWorld world)
        {
            foreach (var handler in Handlers)
            {
                handler.Update(world);
            }
        }

        /// <summary>
        /// Hides List.Clear so that expiring behaviors are deactivated before removal; a call made
        /// through a List&lt;IBehavior&gt; reference skips this.
        /// </summary>
        new public void Clear()
        {
            foreach (IBehavior Loopbehavior in this)
            {
                if (Loopbehavior is IExpiringBehavior)
                    (Loopbehavior as IExpiringBehavior).Deactivate();
            }
            base.Clear();
        }

        public static void FinishHandlers()
        {
            foreach (var handler in Handlers)
            {
                handler.Finish();
            }
        }

        public void Behave(IActor actor, GameTime gameTime)
        {
            // A behavior reaches every handler whose CanHandle accepts it, so it may be handled
            // more than once per tick; inactive ones, such as a behavior that has been replaced,
            // are skipped.
            foreach (IBehavior behavior in this.ToArray())
                if (behavior.Active)
                {
                    foreach (var handler in Handlers)
                    {
                        if (handler.CanHandle(behavior))
                        {
                            handler.Handle(behavior, actor, gameTime);
                        }
                    }
                }

            // Additions are queued during the tick, so they act from the next one. The foreach above
            // runs over a copy, so a replacement put straight into the list does not break it.
            foreach (var newBehavior in BehaviorsToAddToRanger)
            {
                // base.Add goes around the hiding Add, so queued behaviors are not activated or
                // checked for duplicates a second time.
                base.Add(newBehavior);
            }
            BehaviorsToAddToRanger.Clear();

            // Runs once per handler per actor, after all behaviors have acted; MovementHandler
            // moves the actor here.
            foreach (var handler in Handlers)
                handler.End(actor, gameTime);
        }

        /// <summary>
        /// Collects expired behaviors first and removes them afterwards, because changing a List
        /// while a foreach enumerates it throws.
        /// </summary>
        public void CleanUp()
        {
            var toRemove = new List<IBehavior>();
            foreach (var behavior in this)
            {
                var expirableBehavior = behavior as IExpiringBehavior;
                // A Timeout at or below zero counts as expired; behaviors that do not expire are
                // never removed here.
                if (expirableBehavior != null && expirableBehavior.Timeout <= 0)
                {
                    expirableBehavior.Deactivate();
                    toRemove.Add(behavior);
                }
            }
            foreach (var behavior in toRemove)
            {
                Remove(behavior);
                var replaceBehavior = behavior as IReplacementBehavior;
                // The superseded behavior had been pushed one index back by the insert, so
                // removing the replacement returns it to its old slot, now active again.
                if (replaceBehavior != null && replaceBehavior.Replaced != null)
                    replaceBehavior.Replaced.Active = true;
            }
            
        }

        /// <summary>
        /// Active is set before any branch, so the instance passed in is marked active even when it
        /// only serves to extend an existing behavior.
        /// </summary>
        new public void Add(IBehavior behavior)
        {
            behavior.Active = true;
            var powerup = behavior as IStatusBehavior;
            if (powerup != null)
            {
                var behaviorToRemove = CheckforPreexisting(powerup);
                if (behaviorToRemove != null)
                {
                    behaviorToRemove.Extend();
                    // The new instance is dropped; only the existing behavior's Extend runs.
                    return;
                }
            }

            var expirable = behavior as IExpiringBehavior;
            if (expirable != null)
                expirable.Activate();

            var replacement = behavior as IReplacementBehavior;
            if (replacement != null)
            {
                // Replacements skip the queue and enter the list at once.
                replaceBehavior(replacement);
                return;
            }
            BehaviorsToAddToRanger.Add(behavior);
        }

        private IStatusBehavior CheckforPreexisting(IStatusBehavior powerup)
        {
            // Matches on exact runtime type, so a subclass of a present behavior counts as new.
            foreach (var foundbehavior in this.Concat(BehaviorsToAddToRanger))
            {
                if (foundbehavior.GetType().Equals(powerup.GetType()))
                    return (foundbehavior as IStatusBehavior);
            }
            return null;
        }

        private void replaceBehavior(IReplacementBehavior replace)
        {
            var index = -1;
            foreach (var foundBehavior in this)
            {
                // Only the first behavior whose exact type is typeToReplace is superseded.
                if (replace.typeToReplace.Equals(foundBehavior.GetType()))
                {
                    foundBehavior.Active = false;
                    index = IndexOf(foundBehavior);
                    break;
                }
            }
            if (index != -1)
            {
                replace.Replaced = this[index];
                // Inserting at the superseded behavior's index pushes that behavior back by one,
                // where it stays inactive until CleanUp removes the replacement.
                Insert(index, replace);
            }
            else
                base.Add(replace);
        }
    }
}
