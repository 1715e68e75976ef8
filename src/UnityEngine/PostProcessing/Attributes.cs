using System;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Use with a getter/setter to expose an uninitialized property
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the property to expose
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Flags a property as dirty (won't be saved as set, but as the overriden default value)
        /// </summary>
        public bool dirty;

        /// <summary>
        /// Use with a getter/setter to expose an uninitialized property
        /// </summary>
        /// <param name="name">The name of the property to expose</param>
        public GetSetAttribute(string name)
        {
            // Stored as given. Nothing here checks that a property with this name exists, so
            // renaming the property does not update it.
            this.name = name;
        }
    }

    /// <summary>
    /// Use to define a custom minimum value for a variable
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// The minimum value of the variable
        /// </summary>
        public readonly float min;

        /// <summary>
        /// Use to define a custom minimum value for a variable
        /// </summary>
        public MinAttribute(float min)
        {
            // Only stored here. Enforcing the minimum is left to whatever drawer or code reads
            // this attribute.
            this.min = min;
        }
    }

    /// <summary>
    /// Use with an instance of member of the <see cref="TrackballAttribute"/> class.
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// The name of the method to call to draw this property.
        /// </summary>
        public readonly string method;

        /// <summary>
        /// Use with an instance of member of the <see cref="TrackballAttribute"/> class.
        /// </summary>
        /// <param name="method">The name of the method to call to draw this property.</param>
        public TrackballAttribute(string method)
        {
            // Kept as a string, so renaming the drawing method will not update it and the lookup
            // must match the exact name.
            this.method = method;
        }
    }

    /// <summary>
    /// Use with vector4 properties of the same name to group them in a single line. The attributes must be ordered.
    /// e.g. "[TrackballGroup] myVectorA" and "[TrackballGroup] myVectorB"
    /// </summary>
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        /// <summary>
        /// Use with vector4 properties of the same name to group them in a single line. The attributes must be ordered.
        /// e.g. "[TrackballGroup] myVectorA" and "[TrackballGroup] myVectorB"
        /// </summary>
        public TrackballGroupAttribute()
        {
        }
    }
}
