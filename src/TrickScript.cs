using System;
using System.Collections.Generic;

namespace Zalvevex
{
    /// <summary>
    /// Fixed sequence of tricks played in order by the scripted strategies.
    /// </summary>
    [Serializable]
    public class TrickScript
    {
        public List<TrickParameters> tricks;
    }
}
