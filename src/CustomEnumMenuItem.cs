using System.Collections.Generic;

public class CustomEnumMenuItem : CustomMenuItem {
	public List<string> values;
	public List<string> labels;

	public string getCurrentValue() {
		throw new System.NotImplementedException();
	}
}
