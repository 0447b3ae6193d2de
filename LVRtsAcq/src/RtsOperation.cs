/*
 * Enumerates three operation modes: Analogic, Digital and Tracker.
 */
namespace RaltaLia.SyriLio.BeldaVia;

public enum RtsOperation
{
	Analogic,
	Digital,
	Tracker
}
