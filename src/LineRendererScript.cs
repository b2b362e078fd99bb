using UnityEngine;

/// <summary>
/// A trail of trailResolution points. Point 0 follows the transform and each later point eases
/// toward offset beyond the one before it, along the chosen axis.
/// </summary>
public class LineRendererScript : MonoBehaviour
{
    public int trailResolution;
    private LineRenderer lineRenderer;
    
    private Vector3[] lineSegmentPositions;
    private Vector3[] lineSegmentVelocities;
    
    // The length in world space between each segment. If you change the transforms scale you should probably change this too
    public float offset;
    
    // This forward direction is local to this transform. Call GetDirection() if you want the forward direction in world space
    private Vector3 facingDirection;
    
    // You can use this enum to change the direction this script uses in its calculations. If you want to change the direction based on your needs instead, use the GetDirection() function below to add your own mathematics.
    public enum LocalDirections { XAxis, YAxis, ZAxis}
    public LocalDirections localDirectionToUse;

    public float lagTime;
    // Get the direction we will be using Please pls work
    private Vector3 GetDirection() //Referencned into child object  in editor
    {
        //Feeds the Direction varible from Postion transform via given local axis
        switch (localDirectionToUse)
        {
                case LocalDirections.XAxis:
                        return transform.right;
                case LocalDirections.YAxis:
                        return transform.up;
                case LocalDirections.ZAxis:
                        return transform.forward;
        }
       
        // Reached only for a value outside the three members, for example by a cast. A zero
        // direction then stacks every point onto its predecessor.
        Debug.LogError("The variable \'localDirectionToUse\' on the \'ManualTrail\' script, located on object " + name + ", was somehow invalid. Please investigate!");
        return Vector3.zero;
    }

    void Start()
    {
        // These overwrite any Inspector values at start.
        lagTime = 0.05f;
        trailResolution = 8;
        offset = 0.5f;
        lineRenderer = GetComponent<LineRenderer>();
        // The arrays are sized once here, so later changes to trailResolution do not resize them.
        lineRenderer.SetVertexCount(trailResolution);
        lineSegmentPositions = new Vector3[trailResolution];
        lineSegmentVelocities = new Vector3[trailResolution];

        facingDirection = GetDirection();

        // Reset all velocities and positions
        for (int i = 0; i < lineSegmentPositions.Length; i++)
        {
            lineSegmentPositions[i] = new Vector3();
            lineSegmentVelocities[i] = new Vector3();

            // The first position will always be our parents position
            if (i == 0)
            {
                // Sets the first position
                lineSegmentPositions[i] = transform.position;
            }
            else
            {
                // Calcuates the rest of the line segmant positions in worldspace.
                lineSegmentPositions[i] = transform.position + (facingDirection * (offset * i));
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Get the direction we should be facing
        facingDirection = GetDirection(); //fedding to position transform of child c

        for (int i = 0; i < lineSegmentPositions.Length; i++)
        {
            // The first position will always be our parents position
            if (i == 0)
            {
                lineSegmentPositions[i] = transform.position;
            }
            else
            {                                                                           //postion         direccion
                // SmoothDamp closes the gap in roughly lagTime seconds. With offset 0.5, point 2
                // aims 0.5 past point 1.
                lineSegmentPositions[i] = Vector3.SmoothDamp(lineSegmentPositions[i], lineSegmentPositions[i - 1] + facingDirection * offset, ref lineSegmentVelocities[i], lagTime);
            }
            
        // Every point, point 0 included, is written to the renderer each frame.
        lineRenderer.SetPosition(i, lineSegmentPositions[i]);
        }


        //Some other stuff coming with it, *dont pay attention*

        if(Input.GetMouseButtonDown(0))
        {
            // While pressed the trail is longer and slower (0.5 spacing, 0.05 s). On release it is
            // shorter and tighter (0.3, 0.02 s).
            lagTime = 0.05f;
            trailResolution = 8;
            offset = 0.5f;
        }
        else if(Input.GetMouseButtonUp(0))
        {
           lagTime = 0.02f;
            trailResolution = 8;
            offset = 0.3f;
        }
    }
}
