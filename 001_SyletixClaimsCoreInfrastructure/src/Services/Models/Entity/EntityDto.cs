/*
 * Base model for listed, selectable items: an id, description, key, details and a typed parameter,
 * plus selection state. CurrentlySelected and CanBeSelected raise PropertyChanged so bound views
 * refresh, while the plain Selected flag does not.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class EntityDto : IListItem, ICloneable, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        public int Id { get; set; }
        /// <summary>
        /// Returns Description itself, so both names always show the same text.
        /// </summary>
        public string NumberString => Description;
        public string Description { get; set; }

        public ParameterDto Type { get; set; }
        /// <summary>
        /// Null when Type is null; a subclass that declares its own Type, such as ParameterDto,
        /// does not change what this reads.
        /// </summary>
        public string TypeDescription => Type?.Description;

        public bool CanBeSwiped { get; set; } = true;
        public string Key { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// First character of Description, e.g. "Pump" gives "P"; a null or empty description is
        /// returned unchanged.
        /// </summary>
        public string Letter => string.IsNullOrEmpty(Description) ? Description : Description.Substring(0,1);

        private bool _currentlySelected { get; set; }
        public bool Selected { get; set; }
        public bool CurrentlySelected 
        {
            get
            {
                return _currentlySelected;
            }
            set
            {
                _currentlySelected = value;
                OnPropertyChanged("CurrentlySelected");
            }
        }

        private bool _canBeSelected { get; set; } = true;
        public bool CanBeSelected
        {
            get
            {
                return _canBeSelected;
            }
            set
            {
                _canBeSelected = value;
                OnPropertyChanged("CanBeSelected");
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public object Clone()
        {
            // Shallow copy: reference members such as Type are shared, and the event's subscribers
            // are copied as well.
            return MemberwiseClone();
        }
    }
}
