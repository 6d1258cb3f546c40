/*
 * Reads a value from an object graph by a path whose segments are separated by '.' or ':'. For an
 * array, a segment is a numeric index into the first dimension; otherwise it is the name of a
 * public property. Any missing property, unreadable property, bad index or null along the way
 * produces null. For example, "Items:2.Name" reads Items, then element 2, then Name.
 */
using System;
using System.Reflection;

namespace Alrivel.Menhir.Utils
{
    public class StringPropertyAccessor
    {
        public static object GetPropertyValue(object source, string accessor)
        {
            if (source == null || string.IsNullOrEmpty(accessor))
                return null;

            var target = source;
            foreach (var item in accessor.Split('.', ':'))
            {
                if(target == null)
                    break;

                var type = target.GetType();
                // Only the first dimension of an array is indexed; a non-numeric, negative or
                // too-large index gives null.
                if (type.IsArray)
                {
                    var array = target as Array;
                    target = null;

                    int index;
                    if (array != null && int.TryParse(item, out index) && index >= 0 && index < array.GetLength(0))
                        target = array.GetValue(index);
                }
                else
                {
                    // Property lookup is by exact name through reflection, and write-only
                    // properties give null.
                    var property = type.GetProperty(item);
                    target = property != null && property.CanRead ? property.GetValue(target, null) : null;
                }
                

            }
            return target;
        }
    }
}
