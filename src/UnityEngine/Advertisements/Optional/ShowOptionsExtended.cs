#if UNITY_5_0 || UNITY_5_1
using System;

namespace UnityEngine.Advertisements.Optional
{
    /// <summary>
    /// Show options extended. This class contains optional extensions to the main ShowOptions class; these properties will only work on backend versions that support them.
    /// </summary>
    public class ShowOptionsExtended : ShowOptions
    {
        /// <summary>
        /// Gets or sets gamer sid.
        /// Deprecated, use ShowOptions.gamerSid instead.
        /// </summary>
        [Obsolete("Please use gamerSid on ShowOptions instead of ShowOptionsExtended")]
        public string gamerSid { get; set; }
    }
}
#endif
