/*
 * Pairs each bot or player car's lap count, transform and controller.
 */
using UnityEngine;

struct botCar{
    public int lap;
    public Transform tform;
    public CarAI ai;
}

struct playerCar{
    public int lap;
    public Transform tform;
    public CarPlayer cp;
}
