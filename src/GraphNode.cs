using UnityEngine;

public class GraphNode : MonoBehaviour {

	// Use this for initialization
	public bool isStartingNode;
	public GameObject[] connectedNodes;
	public string nodeStartingName;

	void Awake()
	{
		// Keeps the scene name captured before anything renames the node at runtime.
		this.nodeStartingName = this.name;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
