/*
 * Pairs the escena and celda numbers with a list of command strings, all public fields set by the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.libperseo
{
    public class Command
    {
        public int escena;
        public int celda;

        public List<String> commands;

        public Command(int escena, int celda, List<String> commands)
        {
            this.escena = escena;
            this.celda = celda;
            this.commands = commands;
        }
    }
}
