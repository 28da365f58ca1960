/*
 * Immutable pair of two values with value equality. Two pairs are equal when each component is
 * null in both or equal by its own Equals. The hash adds the component hashes, so equal pairs hash
 * alike.
 */
using System;

[Serializable]
public class Pair<X,Y> {
    private X _x;
    public X first {
        get {
            return _x;
        }
    }

    private Y _y;
    public Y second {
        get {
            return _y;
        }
    }
 
    public Pair(X first, Y second) {
        this._x = first;
        this._y = second;
    }
 
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (Object.ReferenceEquals(obj, this))
            return true;
 
        Pair<X, Y> other = obj as Pair<X, Y>;
        if (other == null)
            return false;
 
        // For value-type components the null checks are always false, so only Equals decides.
        return (first == null && other.first == null || first != null && first.Equals(other.first))
            && (second == null && other.second == null || second != null && second.Equals(other.second));
	}    
    
    public override int GetHashCode()
    {
        int result = 0;
 
        if (first != null)
            result += first.GetHashCode();
 
        if (second != null)
            result += second.GetHashCode();
 
        // The sum ignores order, so (a, b) and (b, a) share a hash even though they are not equal.
        return result;
    }
    
    public override string ToString()
    {
        return string.Format("[Pair: first={0}, second={1}]", first, second);
    }
}
