/*
 * Declares a generic delegate that takes five arguments and returns nothing.
 */
using System;
using UnityEngine;
using Den.Tools;
using Den.Tools.GUI;
using Den.Tools.Tasks;

namespace MapMagic
{
	public delegate void Action<T1, T2, T3, T4, T5>(T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);
}
