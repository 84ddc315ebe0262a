using System.Collections.Generic;

namespace xPCSCore
{
    /// <summary>
    /// A list of attribute enum values and their values.
    /// </summary>
    public class EnumValuePairList : List<KeyValuePair<int, object>>
    {
    }
}
