using System;
using System.Reflection;

namespace BrimeDex
{
    /// <summary>
    /// Shallow copy: reference-typed members end up shared between source and destination, not
    /// cloned.
    /// </summary>
    static class DuckCopyShallow
    {
        public static void DuckCopyShallow_f(this Object dst, Object src)
        {
            Type src_type = src.GetType();
            Type dst_type = dst.GetType();
            foreach(FieldInfo f in src_type.GetFields())
            {
                FieldInfo dst_fld = dst_type.GetField(f.Name);
                if (dst_fld != null)
                    dst_fld.SetValue(dst, f.GetValue(src));
            }
            // Matching is by name only, so a same-named member of an incompatible type makes
            // SetValue throw partway, leaving earlier members already copied. Indexers and
            // read-only destination properties are skipped.
            foreach (PropertyInfo f in src_type.GetProperties())
            {
                if (f.GetIndexParameters().Length > 0)
                    continue;
                PropertyInfo dst_prop = dst_type.GetProperty(f.Name);
                if (dst_prop != null && dst_prop.CanWrite)
                    dst_prop.SetValue(dst, f.GetValue(src, null), null);
            }
        }
    }
}
