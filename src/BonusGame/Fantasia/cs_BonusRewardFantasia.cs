/*
 * Builds a random sequence of coloured notes for a bonus round and hands it out one note at a
 * time. The constructor draws the note count from a weighted table and picks the clean-game colour
 * from the story ID, then builds the sequence; the count and colour must be set first because the
 * sequence builder reads both. Callers pull notes through GetNextNote until it returns false, and
 * the note delivered with that false is the clean-game colour. GetRandomScore gives a score near
 * the total for display.
 */
using System;
using UnityEngine;

namespace BonusGame.Fantasia
{
    public class cs_BonusRewardFantasia : cs_BonusRewardBase
    {
        /// <summary>
        /// Cumulative weights that sum to 100; entry i yields i + 5 notes, e.g. the 23 at index 5
        /// covers draws 38 to 60 and gives 10 notes.
        /// </summary>
        private int[] PROBABILITY_TABLE = { 3, 4, 5, 10, 15, 23, 17, 11, 12 };

        public const int CLEAN_GAME_NOTE_COUNT = 5;
        private const float RANDOM_SCORE_RANGE = 0.3f;
        /// <summary>
        /// The note sequence built once in the constructor, of length totalNote.
        /// </summary>
        public NoteColor[] clef { get; private set; }
        private int totalNote;
        private NoteColor cleanGameColor;
        /// <summary>
        /// Read position for GetNextNote; it only moves forward.
        /// </summary>
        private int clefIndex = 0;


        public cs_BonusRewardFantasia( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum )
            : base( gameLevel, gamePlay, rewardParams, maxContainerNum )
        {
            // Must run before GetDisplayNoteColors, which sizes its output from totalNote and
            // fills the first slots with cleanGameColor.
            totalNote = GetTotalNote();
            cleanGameColor = GetCleanGameColor();
            clef = GetDisplayNoteColors();
        }

        public bool GetNextNote( out NoteColor note )
        {
            // Once the sequence is used up, each further call yields the clean colour and false.
            if( clefIndex >= clef.Length )
            {
                note = GetCleanGameColor();
                return false;
            }

            note = clef[ clefIndex++ ];

            // Returns false together with the final note, so a loop stopping on false still
            // receives it.
            if( clefIndex == clef.Length )
            {
                return false;
            }

            return true;
        }

        public int GetRandomScore()
        {
            // Float Range is inclusive, so the result is 70% to 130% of the total, truncated; a
            // total of 1000 gives 700 to 1300.
            return ( int )UnityEngine.Random.Range( GetTotalScore() * 0.7f, GetTotalScore() * 1.3f );
        }

        private int GetTotalNote()
        {
            // Int Range excludes the upper bound, so draws are 1 to 99; a draw of 10 passes the
            // sums 3 and 7 and stops at 12, index 2, giving 7 notes.
            int result = UnityEngine.Random.Range( 1, 100 );
            int sum = 0;

            for( int i = 0; i < PROBABILITY_TABLE.Length; i++ )
            {
                sum += PROBABILITY_TABLE[ i ];
                if( result <= sum )
                {
                    // Results run from 5 to 13, which keeps totalNote within the 13-slot working
                    // array.
                    return i + CLEAN_GAME_NOTE_COUNT;
                }
            }

            return PROBABILITY_TABLE.Length;
        }

        public NoteColor GetCleanGameColor()
        {
            switch( GetGameStoryID() )
            {
                case 1:
                    return NoteColor.Blue;
                case 2:
                    return NoteColor.Red;
                default:
                    return NoteColor.Yellow;
            }
        }

        private NoteColor[] GetDisplayNoteColors()
        {
            // Thirteen slots: five clean-colour notes, then four each of two other colours.
            var result = new NoteColor[ 13 ];

            // get first five note (clean game)
            for( int i = 0; i < CLEAN_GAME_NOTE_COUNT; i++ )
            {
                result[ i ] = cleanGameColor;
            }

            // get next 8 note
            int index = CLEAN_GAME_NOTE_COUNT;
            for( int i = 0; i < 3; i++ )
            {
                // The clean colour's own value is skipped so the eight slots hold only the other
                // values among 0 to 2.
                if( i == ( int )cleanGameColor )
                {
                    continue;
                }

                for( int j = 0; j < 4; j++ )
                {
                    result[ index ] = ( NoteColor )i;
                    index++;
                }
            }

            // random some note prevent everyone has same sort
            RandomShuffleArrayByIndex( result, CLEAN_GAME_NOTE_COUNT, result.Length - 1 );
            // Truncating keeps all five clean notes plus the first totalNote - 5 of the shuffled
            // others; with 7 notes, two of them.
            NoteColor[] finalResult = new NoteColor[ totalNote ];
            Array.Copy( result, finalResult, finalResult.Length );

            // ranodm shuffle last (totalNote - 5) note
            RandomShuffleArrayByIndex( finalResult, 1, finalResult.Length - 1 );

            // Index 0 was never shuffled and holds the clean colour, so this swap always puts the
            // clean colour last.
            NoteColor backup = finalResult[ 0 ];
            finalResult[ 0 ] = finalResult[ finalResult.Length - 1 ];
            finalResult[ finalResult.Length - 1 ] = backup;

            return finalResult;
        }

        private void RandomShuffleArrayByIndex<T>( T[] vnVector, int nFromIndex, int nToIndex )
        {
            for( int i = nFromIndex; i <= nToIndex; i++ )
            {
                T tempInt;
                // The partner index runs from nFromIndex up to but excluding nToIndex, while i
                // still visits nToIndex itself.
                int randomIndex = UnityEngine.Random.Range( nFromIndex, nToIndex );

                tempInt = vnVector[ randomIndex ];
                vnVector[ randomIndex ] = vnVector[ i ];
                vnVector[ i ] = tempInt;
            }
        }

    }
}
