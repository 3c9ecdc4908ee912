/// <summary>
/// Rate and AskLater; the tests press rating_Rate and rating_AskLater.
/// </summary>
public enum RatingBtnType {
	Rate,
	AskLater
}
