/*
 * Method attribute that holds an integer order, read through GetOrder; creating an instance writes
 * a log line.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class GameStartInitAttribute : Attribute
{
    private int Order = 0;

    public GameStartInitAttribute(int order)
    {
        Debug.Log("游戏开始初始化");
        Order = order;
    }

    public int GetOrder => Order;
}
