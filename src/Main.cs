/// <summary>
/// ゲーム本体の名前空間
/// </summary>
namespace Main
{
}
