using System;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.libMM
{
    /*
     * Reutilización de MediaPlayer para lanzar audio, para intentar reducir la pérdida de audio de algún lanzamiento
     * por falta de liberación previa, observado cuando se repite el mismo archivo (posible bug de la propia clase).
     */
    public class Pool<T> where T : new()
    {
        /// <summary>
        /// Used by the parameterless constructor.
        /// </summary>
        private const int DEFAULT_CAPACITY = 32;
        private int _capacity;
        private List<T> _available;
        private List<T> _inUse;

        public Pool(int capacity)
        {
            _capacity = capacity;
            _available = new List<T>(capacity);
            _inUse = new List<T>(capacity);
        }

        public Pool() : this(DEFAULT_CAPACITY)
        {
        }

        /// <summary>
        /// Returns null when every slot is in use and none is free; callers check for this.
        /// </summary>
        public T Rent()
        {
            lock (_available)
            {
                if (_available.Count > 0)
                {
                    T item = _available[0];
                    _inUse.Add(item);
                    _available.RemoveAt(0);
                    return item;
                }
                else if (_inUse.Count < _capacity)
                {
                    var item = new T();
                    _inUse.Add(item);
                    return item;
                }
                else
                {
                    return default;
                }
            }
        }

        /// <summary>
        /// The item goes back to the free list even if it was never rented, so Return must be
        /// called only once per Rent.
        /// </summary>
        public void Return(T mp)
        {
            lock (_available)
            {
                _available.Add(mp);
                _inUse.Remove(mp);
            }
        }
    }
}
