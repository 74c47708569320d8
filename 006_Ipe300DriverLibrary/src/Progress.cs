using System;
using Ipe300Common;
namespace Ipe300DriverLibrary
{
    /// <summary>
    /// This static class provides all events needed for displaying progress of item operations
    /// </summary>
    public static class Progress
    {
        /// <summary>
        /// Event indicating start of operation and provding item bank number and item name
        /// </summary>
        public static event Action<int, String> OnItemStart;
        /// <summary>
        /// Event indicating progress change of an item operation
        /// </summary>
        public static event Action<int, int> OnItemProgressChanged;
        /// <summary>
        /// Raised when an item operation finishes; the bool carries the result, which the caller
        /// passes through unchanged.
        /// </summary>
        public static event Action<int, bool> OnItemEnd;
        public static void startItem(int bankNumber, String itemName)
        {
            // The null check skips raising when nothing is subscribed, since invoking a null
            // delegate would throw NullReferenceException.
            if(OnItemStart!=null)
                OnItemStart(bankNumber, itemName);
        }
        /// <summary>
        /// The progress value is passed through without range checking.
        /// </summary>
        public static void changeProgress(int bankNumber, int progress)
        {
            if (OnItemProgressChanged != null)
                OnItemProgressChanged(bankNumber, progress);
        }
        public static void endItem(int bankNumber, bool result)
        {
            if (OnItemEnd != null)
                OnItemEnd(bankNumber, result);
        }
    }
}
