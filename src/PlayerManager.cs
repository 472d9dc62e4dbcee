/*
 * Moves the player across a graph of nodes. It keeps the current node's connected nodes and
 * highlights whichever one lies closest in angle to the point under the cursor. On W it sends the
 * player there by reparenting both nodes under Spline01 and starting the SplineController. A timer
 * set from the spline duration blocks further moves until that time has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
    public GameObject currentNode;

    public List<GameObject> currentAdjacentNodes;

    public GameObject directionIndicator;

    public GameObject selectedNextNode;

    /// <summary>
    /// Seconds left before W is accepted again; Update clamps it to exactly 0, which the W check
    /// requires.
    /// </summary>
    private float timeToWaitForMovement;

    private Vector3 lastMousePosition;

    private GameObject splineNodesParent;

    private SplineController splineController;

    public Material nodeMaterial;

    private void Awake()
    {
        splineNodesParent = GameObject.Find("Spline01");
        splineController = GetComponent<SplineController>();
    }

	void Start ()
    {
        lastMousePosition = Input.mousePosition;
        UpdateCurrentAdjacentNodes();
        SetCurrentlySelectedNode();
	}
	
	void Update ()
    {
        if (timeToWaitForMovement > 0)
        {
            timeToWaitForMovement -= Time.deltaTime;
        }
        if(timeToWaitForMovement <= 0)
        {
            timeToWaitForMovement = 0;
        }
        // The selection is refreshed only when the cursor moves and its ray hits something within
        // 256 units.
        if(!Input.mousePosition.Equals(lastMousePosition))
        {
            lastMousePosition = Input.mousePosition;
            Ray theRay = Camera.main.ScreenPointToRay(lastMousePosition);
            RaycastHit hitInfo;
            if(Physics.Raycast(theRay, out hitInfo, 256))
            {
                SetCurrentlySelectedNode();
                Debug.Log(selectedNextNode.name);
            }
        }
        if(Input.GetKeyDown(KeyCode.W) && timeToWaitForMovement == 0)
        {
            MoveToSelectedNode();
        }
	}

    public void SetCurrentlySelectedNode()
    {
        Ray theRay = Camera.main.ScreenPointToRay(lastMousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(theRay, out hitInfo, 256))
        {
            Debug.DrawRay(transform.position, hitInfo.point - transform.position, Color.blue, 5f);
            // Seeds the search with the first adjacent node, so currentAdjacentNodes must not be
            // empty; a node 10 degrees off the cursor direction beats one 40 degrees off.
            float smallestAngle = Vector3.Angle(hitInfo.point - transform.position, currentAdjacentNodes[0].transform.position - transform.position);
            // The old highlight is removed before picking, even if the same node ends up selected
            // again.
            if (selectedNextNode != null)
            {
                DeselectObject(selectedNextNode);
            }
            selectedNextNode = currentAdjacentNodes[0];
            Debug.Log(smallestAngle);
            for (int i = 1; i < currentAdjacentNodes.Count; i++)
            {
                float angle = Vector3.Angle(hitInfo.point - transform.position, currentAdjacentNodes[i].transform.position - transform.position);
                Debug.Log(angle);
                // Strict less-than keeps the earlier node when two angles tie.
                if (angle < smallestAngle)
                {
                    smallestAngle = angle;
                    selectedNextNode = currentAdjacentNodes[i];
                }
            }
            SelectObject(selectedNextNode);
        }
        
    }

    public void MoveToSelectedNode()
    {
        currentNode.name = "A" + currentNode.GetComponent<GraphNode>().nodeStartingName ;
        selectedNextNode.name = "B" + selectedNextNode.GetComponent<GraphNode>().nodeStartingName;
        // Spline01 is emptied first so only these two nodes are its children when FollowSpline
        // runs.
        splineNodesParent.transform.DetachChildren();
        splineNodesParent.SetActive(true);
        currentNode.transform.parent = splineNodesParent.transform;
        selectedNextNode.transform.parent = splineNodesParent.transform;
        splineController.FollowSpline();
        timeToWaitForMovement = splineController.Duration;
        // currentNode advances immediately and adjacency is rebuilt from the target; the highlight
        // is not recomputed until the cursor next moves.
        currentNode = selectedNextNode;
        UpdateCurrentAdjacentNodes();
    }

    void UpdateCurrentAdjacentNodes()
    {
        // A new list is filled each time, so changing it leaves the GraphNode's connectedNodes
        // untouched.
        currentAdjacentNodes = new List<GameObject>();
        foreach(GameObject g in currentNode.GetComponent<GraphNode>().connectedNodes)
        {
            currentAdjacentNodes.Add(g);
        }
    }

    void SelectObject(GameObject g)
    {
        // Accessing .material gives this renderer its own material instance, so only this node
        // turns green. DeselectObject destroys that instance and swaps the shared material back.
        g.GetComponent<MeshRenderer>().material.color = Color.green;
    }

    void DeselectObject(GameObject g)
    {
        // Every deselected node ends with nodeMaterial, whatever material it had before selection.
        Destroy(g.GetComponent<MeshRenderer>().material);
        g.GetComponent<MeshRenderer>().material = nodeMaterial;
    }


}
