/*
 * Caches bit masks for the project's named layers in static fields, computed when the class is
 * first used. Each property returns 1 shifted left by the layer index, which suits raycast and
 * layer-mask filters. A mask is not the raw index that GameObject.layer holds, and several masks
 * combine with bitwise OR.
 */
using UnityEngine;
using System;

public static class Layers 
{
	private const string groundLayerName = "Ground";
	public static int Ground { get { return ground; } }
	private static int ground = NameToLayer(groundLayerName);
	
	private const string playerLayerName = "Players";
	public static int Players { get { return players; } }
	private static int players = NameToLayer(playerLayerName);

	private const string enemyLayerName = "Enemies";
	public static int Enemies { get { return enemies; } }
	private static int enemies = NameToLayer(enemyLayerName);

	private const string ballLayerName = "Balls";
	public static int Ball { get { return ball; } }
	private static int ball = NameToLayer(ballLayerName);

	private const string managersLayerName = "Managers";
	public static int Managers { get { return managers; } }
	private static int managers = NameToLayer(managersLayerName);

	private const string obstacleLayerName = "Obstacles";
	public static int Obstacles { get { return obstacles; } }
	private static int obstacles = NameToLayer(obstacleLayerName);
	
	private const string powerupLayerName = "Powerups";
	public static int Powerups { get { return powerups; } }
	private static int powerups = NameToLayer(powerupLayerName);

	/// <summary>
	/// Converts a layer name to its corresponding integer value.
	/// </summary>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	public static int NameToLayer(string name)
	{
		// A layer at index 8 yields 256. LayerMask.NameToLayer returns -1 for an unknown name, and
		// C# masks a shift count to its low five bits, so that case gives 1 << 31.
		return 1 << LayerMask.NameToLayer(name);
	}
}
