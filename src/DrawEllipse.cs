/*
 * Samples points along an arc of an ellipse in the XZ plane, with semi-axes A on x and B on z.
 * OnDrawGizmos draws them as red lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawEllipse : MonoBehaviour
{
    protected List<Vector3> mlist;

    public float A = 5;
    public float B = 3;
    public int Count = 150;


    void OnDrawGizmos()
    {
        Color color = Gizmos.color;
        Gizmos.color = Color.red;

        mlist = GetPoints();

        for (var i = 0; i < mlist.Count - 2; i++)
        {
            Gizmos.DrawLine(mlist[i], mlist[i + 1]);
        }

        Gizmos.color = color;
    }

    public List<Vector3> GetPoints()
    {
        // The span constant is split into Count - 1 steps, so Count points cover it end to end;
        // with Count 150 there are 149 steps.
        var angleStep = 2.792527f / (Count - 1);//平均分割夹角所占的角度
        // Starting one step back makes the first loop increment land exactly on the start
        // constant.
        var angle = 0.17453294f - angleStep;
        var pos = Vector3.zero;

        List<Vector3> list = new List<Vector3>();

        for (int i = 0; i < Count; i++)
        {
            angle += angleStep;
            pos.z = B * Mathf.Sin(angle);//z
            pos.x = A * Mathf.Cos(angle);//x

            list.Add(pos + transform.position);
        }

        return list;
    }

    /// <summary>
    /// Same sampling as GetPoints, without the transform position added.
    /// </summary>
    public List<Vector3> GetLocalPoints()
    {
        var angleStep = 2.792527f / (Count - 1);//平均分割夹角所占的角度
        var angle = 0.17453294f - angleStep;
        var pos = Vector3.zero;

        List<Vector3> list = new List<Vector3>();

        for (int i = 0; i < Count; i++)
        {
            angle += angleStep;
            pos.z = B * Mathf.Sin(angle);//z
            pos.x = A * Mathf.Cos(angle);//x

            list.Add(pos);
        }

        return list;
    }
}
