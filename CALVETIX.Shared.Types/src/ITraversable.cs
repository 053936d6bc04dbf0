/*
 * Tree navigation contract, the base of ISerializable: a node's parameters, indexed children,
 * parent link and a leaf test.
 */
using System.Collections;

namespace CALVETIX.Shared.Types {
    public interface ITraversable {

        IEnumerable GetParamList();

        int GetParamCount();

        IEnumerable GetChildList();

        ITraversable GetChildAt(int index);

        bool IsChildOfAncestor(ITraversable ancestor);

        int GetChildCount();

        int GetChildIndex(ITraversable node);

        ITraversable GetParent();

        bool IsLeaf();
    }
}
