// Stand-in for the native world-database plugin (not LevelDB): a world's db/ folder holds one file
// per record. "~local_player" holds the player's position as text, "x y z"; each sub-chunk that an
// install writes is a record named "subchunk_X_Z_Y" (chunk coordinates) holding its values, one
// byte each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class CRBinding
{
	// The player's position as its callers read it: x, z, y. No record gives 0, 0, 0.
	public static int[] leveldbReturnLocalPlayerPos(string dbPath)
	{
		string record = Path.Combine(dbPath, "~local_player");
		if (!File.Exists(record)) { Debug.LogError("CRBinding: no player position record in " + dbPath); return new int[3]; }
		int[] xyz = File.ReadAllText(record).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		return new[] { xyz[0], xyz[2], xyz[1] };
	}

	public static void leveldbIosPlugin(string dbPath, int[] data, int x, int z, int y)
	{
		File.WriteAllBytes(Path.Combine(dbPath, "subchunk_" + x + "_" + z + "_" + y), data.Select(v => (byte)v).ToArray());
	}
}
