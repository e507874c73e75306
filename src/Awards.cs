/*
 * Defines the abstract award alert and the reflection helpers that build an award from a
 * class-name string. An award's id is its concrete type name, and that id also keys its localized
 * texts. CreateFromClassName picks a constructor shape, either (string reason) or (int amount,
 * string reason), and falls back to the other shape when the preferred one is absent. AwardsConfig
 * and EndlessScConfig only hold serialized rate values for endless mode.
 */
using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    [Serializable]
    public abstract class Award : Alert
    {
        [SerializeField] protected string _id;
        [SerializeField] protected string _reason;
        [SerializeField] public int priority;
        [SerializeField] public bool isDoublePossible;

        public Award(string reason, bool aDoublePossible=true)
        {            
            // The runtime type name is used, so a CoinsAward gets the id "CoinsAward" and looks up
            // "CoinsAward_name" and "CoinsAward_description".
            _id = GetType().Name;
            _reason = reason;
            isDoublePossible = aDoublePossible;
        }

        public override string ToString()
        {
            return LocalizationManager.GetLocalizedText(_id);
        }

        public string GetReason()
        {
            return _reason;
        }

        public virtual string Id
        {
            get { return _id; }
        }

        public virtual string LocalizedName
        {
            get { return LocalizationManager.GetLocalizedText(Id + "_name"); }
        }

        public virtual string LocalizedDescription
        {
            get { return LocalizationManager.GetLocalizedText(Id + "_description"); }
        }

        public abstract void Double();
    }

    public static class AwardUtils
    {
        private static Type[] constructor1Parameters = {typeof(string)};
        private static Type[] constructor2Parameters = {typeof(int), typeof(string)};

        public static Award CreateFromClassName(string className, string reason)
        {
            Type type = GetTypeByClassName(className);
            if (type == null) return null;

            Award award = null;

            // The reason-only path prefers a (string) constructor; otherwise it calls (int,
            // string) with an amount of 1. If neither exists, Activator throws
            // MissingMethodException.
            if (type.GetConstructor(constructor1Parameters) != null)
                award = Activator.CreateInstance(type, new object[] {reason}) as Award;
            else
                award = Activator.CreateInstance(type, new object[] {1, reason}) as Award;


            return award;
        }

        public static Award CreateFromClassName(string className, int amount, string reason)
        {
            Type type = GetTypeByClassName(className);
            if (type == null) return null;

            Award award = null;
            // The amount path prefers (int, string); otherwise the amount is dropped. The "as
            // Award" cast yields null when the named type is not an Award.
            if (type.GetConstructor(constructor2Parameters) != null)
                award = Activator.CreateInstance(type, new object[] {amount, reason}) as Award;
            else
                award = Activator.CreateInstance(type, new object[] {reason}) as Award;


            return award;
        }

        /// <summary>
        /// Type.GetType with this overload returns null for an unknown name, and both factory
        /// methods pass that null on to their caller.
        /// </summary>
        public static Type GetTypeByClassName(string className)
        {
            // Only types in the Zalvevex namespace of the main game assembly can be found.
            return Type.GetType("Zalvevex." + className + ", Assembly-CSharp");
        }
    }


    [Serializable]
    public class AwardsConfig
    {
        public EndlessScConfig endlessSc;
    }

    [Serializable]
    public class EndlessScConfig
    {
        public float scPerTrick;
        public float scPerScore;
    }
}
