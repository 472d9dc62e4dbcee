/*
 * On Awake, collects every Node-tagged object and finds the one whose GraphNode is flagged as the
 * starting node. It then places the Player there and records that node as
 * PlayerManager.currentNode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Graph : MonoBehaviour {

	public List<GameObject> nodesList;
	GameObject player;
	PlayerManager playerManager;

	public GameObject currentNode;
	// Use this for initialization
	void Awake () {
		nodesList = new List<GameObject>(GameObject.FindGameObjectsWithTag("Node"));
		// Every Node-tagged object needs a GraphNode component for this lookup.
		GameObject startNode = nodesList.Find(x => x.GetComponent<GraphNode>().isStartingNode == true);
		Debug.Log(nodesList.Count);
		player =  GameObject.FindGameObjectWithTag("Player");
		player.transform.position = startNode.transform.position;
		playerManager = player.GetComponent<PlayerManager>();
		playerManager.currentNode = startNode;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
