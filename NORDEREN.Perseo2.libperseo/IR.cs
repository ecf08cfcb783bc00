/*
 * Holds two integer lists, Par and Impar, marked serializable; the parameterless constructor
 * leaves both null.
 */
using System;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.libperseo
{
    [Serializable]
    public class IR
    {
        
        public List<int> Par { get; set; }
        public List<int> Impar { get; set; }
        
        public IR(List<int> par, List<int> impar)
        { 
            Par = par;
            Impar = impar;
        }

         public IR(): this(null, null)
        {
           
        }
    }
}
