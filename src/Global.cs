/*
 * Holds one process-wide collision status, starting at NONE.
 */
using UnityEngine;

public static class Global
{

    public enum CollisionStatus { NONE, LANDING, EXPLOSION };
    public static CollisionStatus collisionStatus = CollisionStatus.NONE;

}
