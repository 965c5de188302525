/*
 * Ordered list of points for one stroke: AddPoint builds a qb_Point, appends it and remembers it
 * as the current point. GetPoints returns the live list, so callers' changes alter the stroke.
 * GetCurPoint returns null until the first AddPoint.
 */
using System.Collections.Generic;
using UnityEngine;

// Stroke class to store quad points.

public class qb_Stroke
{
    public qb_Stroke()
    {
        points = new List<qb_Point>();
    }

    List<qb_Point> points;
    qb_Point curPoint;

    public qb_Point AddPoint(Vector3 position, Vector3 upVector, Vector3 dirVector)
    {
        qb_Point point = new qb_Point(position, upVector, dirVector);
        points.Add(point);

        curPoint = point;

        return curPoint;
    }

    public List<qb_Point> GetPoints()
    {
        return points;
    }    

    public qb_Point GetCurPoint()
    {
        return curPoint;
    }    
}
