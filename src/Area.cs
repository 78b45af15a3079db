/*
 * Groups a list of country ids under one area id.
 */
using System.Collections.Generic;

public class Area {
	public int area_id;
	public List<int> country_ids;
}
