/*
 * Keeps one shared static list of monitored data elements. Adding an element raises its Reference
 * by one, and removing or clearing lowers it by one.
 */
using System.Collections.Generic;
using SmartCore;

namespace xPCTargetLib
{
    public class DataElementMonitorManager
    {
        static List<IDataElement> elements;
        public static List<IDataElement> Elements
        {
            get { return DataElementMonitorManager.elements; }
            set { DataElementMonitorManager.elements = value; }
        }

        public static void AddElement(IDataElement element)
        {
            element.Reference = element.Reference + 1;
            Elements.Add(element);
        }

        public static void RemoveElement(IDataElement element)
        {
            element.Reference = element.Reference - 1;
            Elements.Remove(element);
        }

        public static void RemoveAll()
        {
            // Each occurrence is decremented before the list is emptied, so an element added twice
            // drops by two.
            foreach (IDataElement element in Elements)
                element.Reference = element.Reference - 1;

            Elements.Clear();
        }

        /// <summary>
        /// Runs before first use, so Elements starts as an empty list rather than null.
        /// </summary>
        static DataElementMonitorManager()
        {
            DataElementMonitorManager.elements =
                new List<IDataElement>();
        }
    }
}
