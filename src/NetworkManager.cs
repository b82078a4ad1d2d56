using System;
using System.Collections.Generic;
using SolroTix;
using UnityEngine;

/// <summary>
/// The stage's power network: each node has an Idle socket; the network is complete once every
/// node's Idle socket holds a plug.
/// </summary>
public class NetworkManager : SingletonMonobehaviour<NetworkManager>
{
    [Serializable]
    public class Node
    {
        public PlugSocket Idle;

        /// <summary>
        /// The plug now in the Idle socket becomes its default plug.
        /// </summary>
        public void SetDefaultPlug()
        {
            Idle.DefaultConnectPlug = Idle.ConnectingPlug;
        }
    }

    public List<Node> Nodes = new List<Node>();

    public bool IsCompleted { get; private set; }

    public void CheckCompletion()
    {
        IsCompleted = Nodes.TrueForAll(n => n.Idle.IsConnecting);
    }
}
