// Stand-in for the path-mover plug-in (hoMove): moves its object through its waypoints at its speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
    public float speed = 5;
    int next;
    bool stopped;

    void Update()
    {
        if (stopped || next >= waypoints.Length) return;
        transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
        if (transform.position == waypoints[next].position) next++;
    }

    public void Stop() { stopped = true; }
}
