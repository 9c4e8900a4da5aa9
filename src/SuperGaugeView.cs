public class SuperGaugeView : GaugeView {
	public override void updateView() {
		throw new System.NotImplementedException();
	}

	public void Hide() {
		throw new System.NotImplementedException();
	}
}
