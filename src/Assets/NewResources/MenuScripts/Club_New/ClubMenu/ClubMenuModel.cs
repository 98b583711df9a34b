/// <summary>
/// An empty class with no fields or methods declared.
/// </summary>
public class ClubMenuModel {

}
