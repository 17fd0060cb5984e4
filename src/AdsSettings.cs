/// <summary>
/// The choices of TsAdsManager's inspector fields, named as its code compares them.
/// </summary>
public enum AMPosition { Top, Bottom }

public enum AccountName { JalvaNex, GarleTec, BrameFen, TalriZa, BrataLio, SelvaLin, RenbeBex }

public enum GameType { Game2D, Game3D }
