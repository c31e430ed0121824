//게임 서비스 구분 값. 서버 요청과 에셋번들 URL 에 들어간다.
static public class GameRootInfo
{
    static public string Service = "trainee";
}
