using System.Collections.Generic;

internal sealed class MeshEdgeGraph {
    private LeftLeaningKeyedRedBlackTree<GraphEdge> edgeQueue = new LeftLeaningKeyedRedBlackTree<GraphEdge>();

    private Dictionary<int, GraphNode> nodes = new Dictionary<int, GraphNode>();

    private BoundsTree boundsTree = new BoundsTree();

    private Dictionary<long, GraphEdge> edgesByKey = new Dictionary<long, GraphEdge>();

    private GraphContext context;

    public MeshEdgeGraph(GraphContext context) {
        this.context = context;
    }

    /// <summary>
    /// Builds an order-independent key: the larger index goes in the high 32 bits, so (a,b) and
    /// (b,a) collide. The casts through ulong sign-extend negative ints, and OR-ing those in would
    /// corrupt the high half, so indices are expected to be non-negative.
    /// </summary>
    private long MakeKey(int index1, int index2) {
        long num = (long) ((ulong) index1);
        long num2 = (long) ((ulong) index2);
        if (index1 < index2) {
            num = (long) ((ulong) index2);
            num2 = (long) ((ulong) index1);
        }
        return (num << 32 | num2);
    }

    public void AddEdge(int index1, NavVertex[] vertices1, int index2, NavVertex[] vertices2) {
        long key = this.MakeKey(index1, index2);
        // Duplicate edges are ignored. Node data from a repeated call is not used once a node
        // exists.
        if (this.edgesByKey.ContainsKey(key)) {
            return;
        }
        GraphNode value;
        if (!this.nodes.TryGetValue(index1, out value)) {
            value = new GraphNode(vertices1);
            // The shared bounds grow to cover every node added, and each edge receives that same
            // tree.
            this.boundsTree.bounds.Encapsulate(value.GetBounds());
            this.nodes[index1] = value;
        }
        GraphNode value2;
        if (!this.nodes.TryGetValue(index2, out value2)) {
            value2 = new GraphNode(vertices2);
            this.boundsTree.bounds.Encapsulate(value2.GetBounds());
            this.nodes[index2] = value2;
        }
        GraphEdge edge = new GraphEdge(value, value2, this.boundsTree);
        this.edgesByKey[key] = edge;
        this.edgeQueue.Add(edge);
        value.AddEdge(edge);
        value2.AddEdge(edge);
    }

    private void CollapseEdges(System.Collections.Generic.List<GraphLeaf> sequences) {
        // edgesByKey is dropped here, so AddEdge throws NullReferenceException after a collapse
        // has run.
        this.edgesByKey = null;
        // Repeatedly takes the minimum-key edge. Requeue can push edges back, and the removal
        // callback throws if an edge it is asked to drop is no longer queued.
        while (this.edgeQueue.Count > 0) {
            GraphEdge edge = this.edgeQueue.MinimumKey;
            this.edgeQueue.Remove(edge);
            EdgeCollapser collapser = new EdgeCollapser(edge, new System.Action<GraphEdge>(this.Requeue), delegate (GraphEdge removed) {
                if (!this.edgeQueue.Remove(removed))
                {
                    throw new System.Exception(StringDecoder.GetString(28929417));
                }
            });
            // Only collapsers left with no remaining edges are collected as finished sequences.
            if (collapser.GetRemainingEdges().Count == 0)
            {
                sequences.Add(collapser);
            }
        }
    }

    public TargetRecord Finish() {
        System.Collections.Generic.List<GraphLeaf> list = new System.Collections.Generic.List<GraphLeaf>();
        this.CollapseEdges(list);
        GraphLeaf root;
        // A unique root is kept only when exactly one sequence remains. Zero or several give a
        // null root.
        if (list.Count == 1) {
            root = list[0];
        } else {
            root = null;
        }
        return new TargetRecord(root, this.nodes, this.context);
    }

    private void Requeue(GraphEdge edge) {
        this.edgeQueue.Add(edge);
    }
}
