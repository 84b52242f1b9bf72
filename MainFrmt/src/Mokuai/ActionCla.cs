/*
 * Holds a control index and a port index, both defaulting to -1, with their ClassLED list.
 */
using System.Collections.Generic;
using Common;

namespace MainFrmt.Mokuai
{
   public class ActionCla
    {
       public int control = -1;
       public int port = -1;
       public List<ClassLED> list = new List<ClassLED>();
    }
}
