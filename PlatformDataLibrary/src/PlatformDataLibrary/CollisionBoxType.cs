using System;

namespace PlatformDataLibrary
{
    /// <summary>
    /// Type of collision box being checked.
    /// </summary>
    public enum CollisionBoxType
    {
        /// <summary>
        /// Selects which quarter of a collision box is checked.
        /// </summary>
        TopQuarter,
        BottomQuarter
    }
}
