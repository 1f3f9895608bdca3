namespace SongpyeonMaking
{
    /// <summary>
    /// 송편 게임의 진행 단계. GamePlay가 정수값으로 gameViews와 인디케이터의 자식을 찾으므로
    /// 0부터 이어지는 값이어야 합니다.
    /// </summary>
    public enum PlayState
    {
        Step_1, // 속 재료 선택
        Step_2, // 반죽 재료 선택
        Step_3, // 송편 빚기
        Step_4  // 송편 찌기
    }
}
