using System;
using UnityEngine;

// <summary>
// This class holds the readme text and the icon.
// </summary>
public class ReadmeBE3 : ScriptableObject
{
    // <summary>
    // Icon shows up alongside the heading.
    // </summary>
    public Texture2D icon;

    // <summary>
    // The readme's displayed title.
    // </summary>
    public String title;

    // <summary>
    // Data for the sections in the readme file.
    // </summary>
    public Section[] sections;

    /// <summary>
    /// Serialized with the asset like the other public fields; nothing in this class reads or sets
    /// it.
    /// </summary>
    public bool loadedLayout;

    // <summary>
    // Data for an individual section in the readme file.
    // </summary>
    [Serializable]
    public class Section
    {
        // <summary>
        // This section's heading.
        // </summary>
        public String heading;

        // <summary>
        // This section's body text (non-link text).
        // </summary>
        public String text;

        // <summary>
        // This section's link text.
        // </summary>
        public String linkText;

        // <summary>
        // This section's link URL, if it has one.
        // </summary>
        public String url;
    }
}
