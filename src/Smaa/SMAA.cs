/*
 * Declares a Min property attribute that stores a lower bound, and a serializable predication
 * preset whose Threshold, Scale and Strength carry inspector limits through Min and Range.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

using System;

namespace Smaa
{
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    [Serializable]
    public class PredicationPreset
    {
        [Min(0.0001f)]
        public float Threshold = 0.01f;

        [Range(1f, 5f)]
        public float Scale = 2.0f;

        [Range(0f, 1f)]
        public float Strength = 0.4f;
    }
}
