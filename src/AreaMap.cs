/*
 * Holds the list of areas together with a new_country number.
 */
using System.Collections.Generic;

public class AreaMap {
	public List<Area> areas;
	public int new_country;
}
