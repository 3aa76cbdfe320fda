/*
 * Stores strings URL-escaped, so non-ASCII text is saved as percent-encoded ASCII, and unescapes
 * them on Get. Each Set, like the base class, marks the value as updated.
 */
using System;
using UnityEngine;

namespace KxTool
{
    public class KxPlayerDataChinese : KxPlayerDataNetwork<String>
    {
        public KxPlayerDataChinese(string _key, string _data) : base(_key, _data) { }

        public override string Get()
        {
            return WWW.UnEscapeURL(base.Get());
        }

        public override void Set(string _data)
        {
            base.Set(WWW.EscapeURL(_data));
            isUpdate.Set(true);
        }
    }
}
