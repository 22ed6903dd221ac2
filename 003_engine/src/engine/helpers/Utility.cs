using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Day or night at the player's place.
/// </summary>
public enum DayTime
{
    Day,
    Night
}

namespace engine.helpers
{
    public static class Utility
    {
        #region static

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Now, in unix seconds.
        /// </summary>
        public static double Time
        {
            get { return (DateTime.UtcNow - Epoch).TotalSeconds; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Day from 6:00 to 21:00 local time, night otherwise.
        /// </summary>
        public static DayTime GetDayTime()
        {
            int hour = DateTime.Now.Hour;
            return hour >= 6 && hour < 21 ? DayTime.Day : DayTime.Night;
        }

        /// <summary>
        /// Every type of the game that derives, at any depth, from a closed form of the open generic
        /// type (generic subclasses included).
        /// </summary>
        public static IEnumerable<Type> GetListSubclassByRawGeneric(Type openGeneric)
        {
            return openGeneric.Assembly.GetTypes().Where(type => type != openGeneric && IsSubclassOfRawGeneric(type, openGeneric));
        }

        public static void SetTextureRecursive(this Transform transform, Texture texture)
        {
            foreach (var renderer in transform.GetComponentsInChildren<Renderer>(true))
                renderer.material.mainTexture = texture;
        }

        public static void SetShaderRecursive(this Transform transform, Shader shader)
        {
            foreach (var renderer in transform.GetComponentsInChildren<Renderer>(true))
                renderer.material.shader = shader;
        }

        #endregion

        #region private methods

        private static bool IsSubclassOfRawGeneric(Type type, Type openGeneric)
        {
            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == openGeneric)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
