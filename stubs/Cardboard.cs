// Stand-in for the Cardboard VR SDK (a device): only the head rotation that GameInput reads. The host
// side sets it; it is the identity until then.
using UnityEngine;

public class Cardboard
{
	public static readonly Cardboard SDK = new Cardboard ();

	public Quaternion HeadRotation = Quaternion.identity;
}
