/*
 * Holds four GlobalId lists grouped by highlight colour: yellow, green, red and yellow-green. Each
 * list is created on first read, and later reads return that same instance. There are no setters,
 * so callers fill a group by adding to the list the property returns.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.CAE
{
    /// <summary>
    /// Коллекция объектов которым надо присвоить цвет
    /// </summary>
    public sealed class ConnectHighlightInfo
    {
       
       
        /// <summary>
        /// Stays null until YellowObjects is first read.
        /// </summary>
        private List<GlobalId> _yellowObjects;
        /// <summary>
        /// Подключенные желтым цветом
        /// </summary>
        public List<GlobalId> YellowObjects
                {
                    get
                    {
                        // A list is created only once. Items added through one read are still
                        // there on the next read.
                        if (_yellowObjects == null)
                        {
                            _yellowObjects = new List<GlobalId>();
                        } return _yellowObjects;
                    }
             
                    
                }

        private List<GlobalId> _greenObjects;

        /// <summary>
        /// Подключенные зелным цветом
        /// </summary>
        public List<GlobalId> GreenObjects
        {
            get
            {
                if(_greenObjects == null)
                    {_greenObjects = new List<GlobalId>();
                }return _greenObjects;
            }
          
           
        }
        private List<GlobalId> _redObjects;
        /// <summary>
        /// Подключенные красным цветом
        /// </summary>
        public List<GlobalId> RedObjects 
            { 
            get
            {
                // Same lazy rule as the other groups. Reading RedObjects never returns null.
                if (_redObjects == null)
                {
                    _redObjects = new List<GlobalId>();
                }
                return _redObjects;
            }
            
            }
        private List<GlobalId> _yellowGreenObjects;
        
        /// <summary>
        /// A separate group of its own. This class does not copy its ids into YellowObjects or
        /// GreenObjects.
        /// </summary>
        public List<GlobalId> YellowGreenObjects
            {
            get
            {
                if (_yellowGreenObjects == null)
                {
                    _yellowGreenObjects = new List<GlobalId>();
                }
                return _yellowGreenObjects;
            }
            
            }
       
    }
}
