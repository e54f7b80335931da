/*
 * Plain data holder grouping one command's type code, target tile, timing and the game objects it
 * involves.
 */
using System.Collections;
using UnityEngine;

public class Command
{
    public int cmdType;
    public Vector2Int tile = new Vector2Int();
    public float time;
    public GameObject player;
    public GameObject attackplayer;
    public int effIndex;
    public ArrayList collidePlayers;
}
