// Stand-in for Advanced Inspector's UDictionary: a serializable dictionary (here a plain Dictionary).
using System;
using System.Collections.Generic;

namespace AdvancedInspector
{
    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }
}
