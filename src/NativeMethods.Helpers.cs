using Xceed.Chart.GLCore;

/// <summary>
/// The tree and string helpers that NativeMethods' map and string code calls, on the same byte
/// offsets: a node has left, parent and right at 0, 4 and 8, the value at 12 and the nil flag at
/// 21; a map keeps its head node at 4; a string keeps its characters (inline below a capacity of
/// 16, else a pointer) at 4, its size at 20 and its capacity at 24.
/// </summary>
internal unsafe partial class NativeMethods
{
    static bool IsNil(std.tree_value._Node* node)
    {
        return *NodeIsNil(node) != 0;
    }

    /// <summary>
    /// The first node whose key is not less than the key, or the head when there is none.
    /// </summary>
    public static std.tree_value._Node* LowerBoundNode(std.map* map, uint* keyval)
    {
        std.tree_value._Node* head = *(std.tree_value._Node**)((byte*)map + 4);
        std.tree_value._Node* where = head;
        std.tree_value._Node* node = *NodeParent(head);
        while (!IsNil(node))
        {
            if (*NodeKey(node) < *keyval)
                node = *NodeRight(node);
            else
            {
                where = node;
                node = *NodeLeft(node);
            }
        }
        return where;
    }

    /// <summary>
    /// Steps the iterator to the next node in key order; the end (the head) stays where it is.
    /// </summary>
    public static std.map.const_iterator* NextNode(std.map.const_iterator* iterator)
    {
        std.tree_value._Node* node = *(std.tree_value._Node**)iterator;
        if (IsNil(node))
            return iterator;
        if (!IsNil(*NodeRight(node)))
        {
            node = *NodeRight(node);
            while (!IsNil(*NodeLeft(node)))
                node = *NodeLeft(node);
        }
        else
        {
            std.tree_value._Node* parent;
            while (!IsNil(parent = *NodeParent(node)) && node == *NodeRight(parent))
                node = parent;
            node = parent;
        }
        *(std.tree_value._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Steps the iterator to the previous node in key order; from the end it goes to the last node.
    /// </summary>
    public static std.map.const_iterator* PreviousNode(std.map.const_iterator* iterator)
    {
        std.tree_value._Node* node = *(std.tree_value._Node**)iterator;
        if (IsNil(node))
            node = *NodeRight(node);
        else if (!IsNil(*NodeLeft(node)))
        {
            node = *NodeLeft(node);
            while (!IsNil(*NodeRight(node)))
                node = *NodeRight(node);
        }
        else
        {
            std.tree_value._Node* parent;
            while (!IsNil(parent = *NodeParent(node)) && node == *NodeLeft(parent))
                node = parent;
            if (!IsNil(node))
                node = parent;
        }
        *(std.tree_value._Node**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Makes the string hold count characters from ptr, which may lie inside the string itself.
    /// </summary>
    public static std.basic_string* StringAssign(std.basic_string* str, sbyte* ptr, uint count)
    {
        uint* capacity = (uint*)((byte*)str + 24);
        if (count > *capacity)
        {
            sbyte* data = (sbyte*)@new(count + 1);
            memmove(data, ptr, count);
            if (16u <= *capacity)
                delete(*(void**)((byte*)str + 4));
            *(sbyte**)((byte*)str + 4) = data;
            *capacity = count;
        }
        else
            memmove(StringPointer(str), ptr, count);
        *(uint*)((byte*)str + 20) = count;
        StringPointer(str)[count] = 0;
        return str;
    }

    /// <summary>
    /// Makes the string hold at most count characters of right, from position pos.
    /// </summary>
    public static std.basic_string* StringAssign(std.basic_string* str, std.basic_string* right, uint pos, uint count)
    {
        uint size = StringSize(right);
        if (pos > size)
            throw new System.ArgumentOutOfRangeException("pos");
        if (count > size - pos)
            count = size - pos;
        return StringAssign(str, StringConstPointer(right) + pos, count);
    }

    /// <summary>
    /// Frees every node of the kerning pairs' map and its head.
    /// </summary>
    public static void TreeDestroy(std.tree* pairs)
    {
        std.map* map = (std.map*)pairs;
        std.tree_value._Node* head = *(std.tree_value._Node**)((byte*)map + 4);
        if (head == null)
            return;
        MapErase(map, *NodeParent(head));
        delete(head);
        *(std.tree_value._Node**)((byte*)map + 4) = null;
        *(uint*)((byte*)map + 8) = 0;
    }

    /// <summary>
    /// Sets every element of the matrix to the value.
    /// </summary>
    public static void MatrixFill(GLMatrix* matrix, float value)
    {
        int count = MatrixElementCount(matrix);
        for (int i = 0; i < count; i++)
            matrix->data[i] = value;
    }

    /// <summary>
    /// Draws the slice of the sphere segment between the slice angles fStart and fEnd (around the
    /// y axis, from +x towards +z) as quads from stackStart to stackEnd (angles from the top, +y),
    /// fIncrementAngle apart, the last one closing the rest; each vertex has the ellipsoid's normal.
    /// </summary>
    public static void SphereSegmentSlice(GLSphereSegment* segment, float fIncrementAngle, float fStart, float fEnd)
    {
        glBegin(GL_QUADS);
        float stackStart = segment->stackStart;
        float stackEnd = stackStart + fIncrementAngle;
        while (stackEnd < segment->stackEnd)
        {
            SphereSegmentQuad(segment, fStart, fEnd, stackStart, stackEnd);
            stackStart = stackEnd;
            stackEnd += fIncrementAngle;
        }
        SphereSegmentQuad(segment, fStart, fEnd, stackStart, segment->stackEnd);
        glEnd();
    }

    static void SphereSegmentQuad(GLSphereSegment* segment, float fSlice1, float fSlice2, float fStack1, float fStack2)
    {
        SphereSegmentVertex(segment, fSlice1, fStack1);
        SphereSegmentVertex(segment, fSlice2, fStack1);
        SphereSegmentVertex(segment, fSlice2, fStack2);
        SphereSegmentVertex(segment, fSlice1, fStack2);
    }

    static void SphereSegmentVertex(GLSphereSegment* segment, float fSlice, float fStack)
    {
        float x = (float)(System.Math.Sin(fStack) * System.Math.Cos(fSlice));
        float y = (float)System.Math.Cos(fStack);
        float z = (float)(System.Math.Sin(fStack) * System.Math.Sin(fSlice));
        GLInternalVector* r = &segment->radius;
        GLInternalVector normal;
        VectorSet(&normal, x * r->y * r->z, y * r->x * r->z, z * r->x * r->y);
        VectorNormalize(&normal);
        VectorNormal(&normal);
        glVertex3f(segment->center.x + x * r->x, segment->center.y + y * r->y, segment->center.z + z * r->z);
    }
}
