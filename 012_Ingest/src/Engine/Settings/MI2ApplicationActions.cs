/*
 * Serializable container holding the application's list of MI2Action entries.
 */
using System;
using System.Collections.Generic;

namespace Engine.Settings
{
    [Serializable()]
    public class MI2ApplicationActions
    {
        public List<MI2Action> Actions = new List<MI2Action>();
    }
}
