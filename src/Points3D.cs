/*
 * Serializable data holders filled from JSON: a root object carries a flat list of eight-point 2D
 * records, two lists of groups of such records, and a list of eight-corner 3D records. Fields are
 * public so the JSON serializer can read and write them.
 */
using netDxf.Tables;
using System;
using System.Collections.Generic;
using netDxf;
using netDxf.Entities;
using Newtonsoft.Json;

[Serializable]
public class Points3D
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;
    public Vector3 p4;
    public Vector3 p5;
    public Vector3 p6;
    public Vector3 p7;

    public Points3D()
    { }

}

[Serializable]
public class VectorViwe
{

    public string name;
    public Vector2 p0;
    public Vector2 p1;
    public Vector2 p2;
    public Vector2 p3;
    public Vector2 p4;
    public Vector2 p5;
    public Vector2 p6;
    public Vector2 p7;

}

[Serializable]
public class DatosPorticos2D
{

    /// <summary>
    /// Each list starts empty, so JSON that omits a key still leaves a usable empty list.
    /// </summary>
    public List<VectorViwe> vectorViwe = new List<VectorViwe>();
    public List<GripGrupo> gripsX = new List<GripGrupo>();
    public List<GripGrupo> gripsY = new List<GripGrupo>();
    public List<Points3D> points3D = new List<Points3D>();

}

[Serializable]
public class GripGrupo
{
    public List<VectorViwe> gripGrupo = new List<VectorViwe>();
}
