/*
 * Declares a callback that passes back a list of ClassAniLed items with a tip string.
 */
using System;
using System.Collections.Generic;

namespace MainFrmt
{
    public delegate void ReturnListHandler(List<Common.ClassAniLed> lis,String strTip);
}
