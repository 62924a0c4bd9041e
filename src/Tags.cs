/*
 * Tag strings that collision handlers compare against GameObject.tag; each value must match a tag
 * defined in the project.
 */
using UnityEngine;

public static class Tags {	
	public static readonly string Head = "Head";
	public static readonly string Bone = "Bone";
	public static readonly string ShishimaiChild = "ShishimaiChild";
	public static readonly string ShishimaiChildHead = "ShishimaiChildHead";
	public static readonly string ShishimaiChildTail = "ShishimaiChildTail";
}
