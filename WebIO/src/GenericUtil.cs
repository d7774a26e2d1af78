using System.Collections.Generic;
using UnityEngine;

// Generic 한 유틸리티 메서드
public static class GenericUtil {
    // Dictionary + Try..(K, out V) 를 casted 형으로 처리한다.
    public static bool TryGetCastedValue<K, V>(this Dictionary<K, object> d, K k, out V o) 
        where K : class
        where V : class {
        object value;
        if( d.TryGetValue(k, out value ) ) {
            // Still returns true when the stored value is not a V, with o set to null.
            o = value as V;
            return true;
        } else {
            o = default(V);
            return false;
        }

    }

}
