/*
 * Tail end of a shishimai, with all behaviour inherited from the head controller; Create and Item
 * look up this type by name.
 */
using UnityEngine;
using ELDETEC.Unity;

public class ShishimaiTailController : ShishimaiHeadController {
}
