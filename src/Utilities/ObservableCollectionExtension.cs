/*
 * Moves an item one place up or down in an observable collection, with guard methods that say
 * whether the move is possible.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quizgenerator.Utilities
{
    public static class ObservableCollectionExtension
    {
        public static bool CanMoveUp<T>(this ObservableCollection<T> collection, T item)
        {
            // True only for positions 1 to Count-1; in [a, b, c], b and c can move up, a cannot.
            return item != null && collection.Contains(item) && collection.IndexOf(item) > 0 && collection.IndexOf(item) < collection.Count;
        }

        public static void MoveUp<T>(this ObservableCollection<T> collection, T item)
        {
            if(!CanMoveUp(collection, item)) return;
            var index = collection.IndexOf(item);
            collection.Move(index, index - 1);
        }

        public static bool CanMoveDown<T>(this ObservableCollection<T> collection, T item)
        {
            // True for positions 0 to Count-2, so in [a, b, c] only c cannot move down.
            return item != null && collection.Contains(item) && collection.IndexOf(item) >= 0 && collection.IndexOf(item) < collection.Count - 1;
        }

        public static void MoveDown<T>(this ObservableCollection<T> collection, T item)
        {
            if (!CanMoveDown(collection, item)) return;
            var index = collection.IndexOf(item);
            collection.Move(index, index + 1);
        }

    }
}
