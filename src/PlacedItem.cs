/*
 * Holds one placed image's index in the document, its source path, the path chosen in the
 * collection folder and whether that path needs a copy.
 */
using System;

namespace Norledor
{
    public class PlacedItem
    {
        public int Index
        {
            get;
            set;
        }

        public bool IsCopy
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }

        public string Destination
        {
            get;
            set;
        }
    }
}
