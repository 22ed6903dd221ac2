/*
 * Recognizes the left-hand side of an expression, a single condition inside a selector, and the
 * key that such a condition tests, and builds a syntax tree for each. Every rule peeks at one or
 * two tokens to pick an alternative before consuming anything. It then matches tokens or calls
 * sub-rules, and rewrites what it matched into a flat list that starts with an operator node
 * followed by its operands. All rules share the token stream `input`, the tree `adaptor` and
 * `state`. While `state.backtracking` is above zero, a rule that fails only sets `state.failed`
 * and builds no nodes. Otherwise a failure is reported, the parser recovers, and the rule returns
 * an error node.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class MapCssParser : Parser
{
	// $ANTLR start "lhs"
	[GrammarRule("lhs")]
	private AstParserRuleReturnScope<object,IToken> lhs()
	{
		 // Picks one of three forms from the first token: a quoted string, handed to the `quoted`
		 // rule, or a bare `CSS_IDENT` or `OSM_TAG` token. Each bare token is turned into a single
		 // `VALUE_KEYWORD` node. The returned scope carries the first token, the last token and
		 // the tree to the caller.
		 AstParserRuleReturnScope<object,IToken> retval = new AstParserRuleReturnScope<object,IToken>();
		// `Start` is taken before anything is consumed, so both the token boundaries and any error
		// node span from the rule's first token.
		retval.Start = input.LT(1);

		object root_0 = null;

		IToken CSS_IDENT2 = null;
		IToken OSM_TAG3 = null;
		AstParserRuleReturnScope<object,IToken> quoted1 = null;

		// These streams queue matched tokens for the rewrite step. The rewrites here build their
		// node straight from the labelled token instead of draining the stream.
		RewriteRuleTokenStream stream_CSS_IDENT = new RewriteRuleTokenStream(adaptor,"token CSS_IDENT");
		RewriteRuleTokenStream stream_OSM_TAG = new RewriteRuleTokenStream(adaptor,"token OSM_TAG");
		try 
    	{
    	    // The starting value is always overwritten, because every token type that gets past
    	    // the switch sets it, and the default branch leaves the method.
    	    int alt3 = 3;
    	    // `LA(1)` peeks at the next token type without consuming it. One token is enough here
    	    // because each alternative begins with its own token types.
    	    switch ( input.LA(1) ) 
    	    {
    	    case DQUOTED_STRING:
    	    case SQUOTED_STRING:
    	    	{
    	        alt3 = 1;
    	        }
    	        break;
    	    case CSS_IDENT:
    	    	{
    	        alt3 = 2;
    	        }
    	        break;
    	    case OSM_TAG:
    	    	{
    	        alt3 = 3;
    	        }
    	        break;
    	    	default:
    	    	    // Under backtracking, a caller is trying this rule speculatively, so there is
    	    	    // no exception. The rule flags the failure and returns with no tree, letting
    	    	    // the caller try another path.
    	    	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	    	    // Outside backtracking the exception goes to the catch block below, which
    	    	    // reports it and stores an error node as the result.
    	    	    NoViableAltException nvae_d3s0 =
    	    	        new NoViableAltException("", 14, 0, input, 1);

    	    	    throw nvae_d3s0;
    	    }

    	    switch (alt3) 
    	    {
    	        case 1 :
    	            {
    	            	// A nil root only holds children. Adding the `quoted` tree to it makes
    	            	// this alternative's result whatever `quoted` built, once post-processing
    	            	// collapses the single child.
    	            	root_0 = (object)adaptor.Nil();

    	            	// `PushFollow` stacks the set of tokens that may follow `quoted` so that
    	            	// error recovery inside it can resynchronize. Each push is paired with the
    	            	// `PopFollow` right after the call.
    	            	PushFollow(Follow._quoted_in_lhs3182);
    	            	quoted1 = quoted();
    	            	PopFollow();
    	            	// A sub-rule failure during backtracking is passed straight up, so nothing
    	            	// after it is parsed or built.
    	            	if (state.failed) return retval;
    	            	// Nodes are added only when not backtracking, so speculative passes cost
    	            	// no tree building.
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, quoted1.Tree);

    	            }
    	            break;
    	        case 2 :
    	            {
    	            	// `Match` consumes the token only if its type is `CSS_IDENT`. A mismatch
    	            	// during backtracking sets `state.failed`, which the same line checks at
    	            	// once.
    	            	CSS_IDENT2=(IToken)Match(input,CSS_IDENT,Follow._CSS_IDENT_in_lhs3190); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_CSS_IDENT.Add(CSS_IDENT2);

    	            	// AST REWRITE
    	            	// elements          : CSS_IDENT
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	// A fresh nil root replaces whatever was collected before, so the rewrite
    	            	// output becomes the whole result.
    	            	root_0 = (object)adaptor.Nil();
    	            	// -> VALUE_KEYWORD[CSS_IDENT]
    	            	{
    	            	    // `Create(VALUE_KEYWORD, token)` makes a node of type `VALUE_KEYWORD`
    	            	    // that takes its text and position from the matched token. For
    	            	    // example, an identifier `width` becomes a `VALUE_KEYWORD` node with
    	            	    // text `width`.
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_KEYWORD, CSS_IDENT2));
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 3 :
    	            {
    	            	OSM_TAG3=(IToken)Match(input,OSM_TAG,Follow._OSM_TAG_in_lhs3206); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_OSM_TAG.Add(OSM_TAG3);

    	            	// AST REWRITE
    	            	// elements          : OSM_TAG
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> VALUE_KEYWORD[OSM_TAG]
    	            	{
    	            	    // Same rewrite as the `CSS_IDENT` branch: the `OSM_TAG` token's text
    	            	    // ends up under the `VALUE_KEYWORD` type, so later stages cannot tell
    	            	    // the two token kinds apart by node type.
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_KEYWORD, OSM_TAG3));
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;

    	    }
    	    // `LT(-1)` is the last token consumed, which becomes `Stop`.
    	    retval.Stop = input.LT(-1);

    	    	if ( state.backtracking == 0 )
    	    	{
    		    // `RulePostProcessing` turns a nil root with exactly one child into that child,
    		    // and one with no children into null. Here each path leaves one child, so a lone
    		    // node is returned rather than a list.
    		    retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		    // Records the start and stop token indexes on the tree so that later stages can
    		    // map nodes back to source positions.
    		    adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
    		}

    	}

        catch (RecognitionException e)
    	{
    	    // `ReportError` emits the message. `Recover` skips tokens until one that can follow
    	    // this rule. The error node spans from `Start` to the last token consumed, so the
    	    // caller still receives a tree.
    	    ReportError(e);
    	    Recover(input,e);
            retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);	

    	}
        finally 
    	{
        }
        // Reached on success, on error and on backtracking failure alike. In the last case `Tree`
        // is null and `state.failed` is true.
        return retval;
    }
    // $ANTLR end "lhs"

    // $ANTLR start "predicate"
    [GrammarRule("predicate")]
    private AstParserRuleReturnScope<object,IToken> predicate()
    {
    	// Chooses among nine condition forms using up to two tokens of lookahead. The forms are:
    	// existence of a key (plain or quoted), a comparison, a match against an `OP_MATCH`
    	// operator, negated existence after token 114, a truthiness test ending in token 124
    	// (plain or quoted), and a call-like form of `CSS_IDENT`, token 117, a quoted string and
    	// token 118. Every alternative rewrites to a flat list whose first child is the operator
    	// node.
    	AstParserRuleReturnScope<object,IToken> retval = new AstParserRuleReturnScope<object,IToken>();
    	retval.Start = input.LT(1);

    	object root_0 = null;

    	IToken OP_MATCH9 = null;
    	IToken char_literal11 = null;
    	IToken char_literal17 = null;
    	IToken char_literal19 = null;
    	IToken CSS_IDENT21 = null;
    	IToken char_literal22 = null;
    	IToken char_literal24 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_ident4 = null;
    	AstParserRuleReturnScope<object,IToken> quoted5 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_primitive6 = null;
    	AstParserRuleReturnScope<object,IToken> binary_operator7 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_primitive8 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_ident10 = null;
    	AstParserRuleReturnScope<object,IToken> rhs_match12 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_ident14 = null;
    	AstParserRuleReturnScope<object,IToken> predicate_ident16 = null;
    	AstParserRuleReturnScope<object,IToken> quoted20 = null;
    	AstParserRuleReturnScope<object,IToken> quoted23 = null;
    	AstParserRuleReturnScope<object,IToken> quoted25 = null;

    	// One stream per token or sub-rule that a rewrite may pull from. Several are filled but
    	// never read, because their tokens are dropped from the output.
    	RewriteRuleTokenStream stream_OP_MATCH = new RewriteRuleTokenStream(adaptor,"token OP_MATCH");
    	RewriteRuleTokenStream stream_114 = new RewriteRuleTokenStream(adaptor,"token 114");
    	RewriteRuleTokenStream stream_124 = new RewriteRuleTokenStream(adaptor,"token 124");
    	RewriteRuleTokenStream stream_CSS_IDENT = new RewriteRuleTokenStream(adaptor,"token CSS_IDENT");
    	RewriteRuleTokenStream stream_117 = new RewriteRuleTokenStream(adaptor,"token 117");
    	RewriteRuleTokenStream stream_118 = new RewriteRuleTokenStream(adaptor,"token 118");
    	RewriteRuleSubtreeStream stream_predicate_ident = new RewriteRuleSubtreeStream(adaptor,"rule predicate_ident");
    	RewriteRuleSubtreeStream stream_quoted = new RewriteRuleSubtreeStream(adaptor,"rule quoted");
    	RewriteRuleSubtreeStream stream_predicate_primitive = new RewriteRuleSubtreeStream(adaptor,"rule predicate_primitive");
    	RewriteRuleSubtreeStream stream_binary_operator = new RewriteRuleSubtreeStream(adaptor,"rule binary_operator");
    	RewriteRuleSubtreeStream stream_rhs_match = new RewriteRuleSubtreeStream(adaptor,"rule rhs_match");
    	try 
    	{
    	    // The outer switch inspects the first token. For keys and quoted strings a nested
    	    // switch on `LA(2)` is needed, because the same first token starts several
    	    // alternatives.
    	    int alt4 = 9;
    	    switch ( input.LA(1) ) 
    	    {
    	    // A `CSS_IDENT` alone does not decide the form. The second token does, and nothing is
    	    // consumed until the choice is made.
    	    case CSS_IDENT:
    	    	{
    	        switch ( input.LA(2) ) 
    	        {
    	        // Token 117 after a `CSS_IDENT` selects the call-like alternative 9. This case
    	        // exists only under `CSS_IDENT`, so an `OSM_TAG` followed by 117 falls to the
    	        // error branch.
    	        case 117:
    	        	{
    	            alt4 = 9;
    	            }
    	            break;
    	        // Token 77 after the key selects plain existence (alternative 1). Alternative 1
    	        // does not consume the 77, which is left for whatever rule called `predicate`.
    	        case 77:
    	        	{
    	            alt4 = 1;
    	            }
    	            break;
    	        // Any of these ten second tokens sends the input to the comparison form,
    	        // alternative 3, which re-reads the key through `predicate_primitive`.
    	        case 43:
    	        case 45:
    	        case 46:
    	        case 48:
    	        case 49:
    	        case 50:
    	        case 51:
    	        case 57:
    	        case 62:
    	        case 63:
    	            {
    	            alt4 = 3;
    	            }
    	            break;
    	        // The key followed by `OP_MATCH` selects alternative 4.
    	        case OP_MATCH:
    	        	{
    	            alt4 = 4;
    	            }
    	            break;
    	        // Token 124 after the key selects the truthiness test, alternative 6, which
    	        // consumes the 124.
    	        case 124:
    	        	{
    	            alt4 = 6;
    	            }
    	            break;
    	        	// Any other second token leaves no viable form for a key.
    	        	default:
    	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        	    NoViableAltException nvae_d4s1 =
    	        	        new NoViableAltException("", 15, 1, input, 2);

    	        	    throw nvae_d4s1;
    	        }

    	        }
    	        break;
    	    case OSM_TAG:
    	    	{
    	        // Same decision as for `CSS_IDENT`, except that there is no case for 117, so the
    	        // call-like form cannot start with an `OSM_TAG`.
    	        switch ( input.LA(2) ) 
    	        {
    	        case 77:
    	        	{
    	            alt4 = 1;
    	            }
    	            break;
    	        case 43:
    	        case 45:
    	        case 46:
    	        case 48:
    	        case 49:
    	        case 50:
    	        case 51:
    	        case 57:
    	        case 62:
    	        case 63:
    	            {
    	            alt4 = 3;
    	            }
    	            break;
    	        case OP_MATCH:
    	        	{
    	            alt4 = 4;
    	            }
    	            break;
    	        case 124:
    	        	{
    	            alt4 = 6;
    	            }
    	            break;
    	        	default:
    	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        	    NoViableAltException nvae_d4s2 =
    	        	        new NoViableAltException("", 15, 2, input, 2);

    	        	    throw nvae_d4s2;
    	        }

    	        }
    	        break;
    	    case DQUOTED_STRING:
    	    	{
    	        // A double-quoted key supports existence, comparison and truthiness. It has no
    	        // `OP_MATCH` case, so a quoted string followed by `OP_MATCH` is rejected here.
    	        switch ( input.LA(2) ) 
    	        {
    	        case 77:
    	        	{
    	            alt4 = 2;
    	            }
    	            break;
    	        case 43:
    	        case 45:
    	        case 46:
    	        case 48:
    	        case 49:
    	        case 50:
    	        case 51:
    	        case 57:
    	        case 62:
    	        case 63:
    	            {
    	            alt4 = 3;
    	            }
    	            break;
    	        case 124:
    	        	{
    	            alt4 = 8;
    	            }
    	            break;
    	        	default:
    	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        	    NoViableAltException nvae_d4s3 =
    	        	        new NoViableAltException("", 15, 3, input, 2);

    	        	    throw nvae_d4s3;
    	        }

    	        }
    	        break;
    	    case SQUOTED_STRING:
    	    	{
    	        // Single-quoted strings are decided exactly like double-quoted ones. For example,
    	        // a quoted key followed by 124 yields alternative 8.
    	        switch ( input.LA(2) ) 
    	        {
    	        case 77:
    	        	{
    	            alt4 = 2;
    	            }
    	            break;
    	        case 43:
    	        case 45:
    	        case 46:
    	        case 48:
    	        case 49:
    	        case 50:
    	        case 51:
    	        case 57:
    	        case 62:
    	        case 63:
    	            {
    	            alt4 = 3;
    	            }
    	            break;
    	        case 124:
    	        	{
    	            alt4 = 8;
    	            }
    	            break;
    	        	default:
    	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        	    NoViableAltException nvae_d4s4 =
    	        	        new NoViableAltException("", 15, 4, input, 2);

    	        	    throw nvae_d4s4;
    	        }

    	        }
    	        break;
    	    // These four first tokens start only the comparison form, so the second token is not
    	    // examined. `predicate_primitive` must then accept them.
    	    case 36:
    	    case 37:
    	    case 71:
    	    case 72:
    	        {
    	        alt4 = 3;
    	        }
    	        break;
    	    case 114:
    	    	{
    	        // After the 114 prefix, the second token chooses between negated existence of a
    	        // bare key (alternative 5) and of a quoted key (alternative 7).
    	        switch ( input.LA(2) ) 
    	        {
    	        case CSS_IDENT:
    	        case OSM_TAG:
    	        	{
    	            alt4 = 5;
    	            }
    	            break;
    	        case DQUOTED_STRING:
    	        case SQUOTED_STRING:
    	        	{
    	            alt4 = 7;
    	            }
    	            break;
    	        	default:
    	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        	    NoViableAltException nvae_d4s6 =
    	        	        new NoViableAltException("", 15, 6, input, 2);

    	        	    throw nvae_d4s6;
    	        }

    	        }
    	        break;
    	    	default:
    	    	    // A first token outside all cases above cannot begin a condition.
    	    	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d4s0 =
    	    	        new NoViableAltException("", 15, 0, input, 1);

    	    	    throw nvae_d4s0;
    	    }

    	    // Runs the chosen alternative. Only this part consumes tokens.
    	    switch (alt4) 
    	    {
    	        case 1 :
    	            {
    	            	// Alternative 1 parses just the key. The rewrite puts an imaginary
    	            	// `OP_EXIST` node before it, giving the list `[OP_EXIST, key]`.
    	            	PushFollow(Follow._predicate_ident_in_predicate3227);
    	            	predicate_ident4 = predicate_ident();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_ident.Add(predicate_ident4.Tree);


    	            	// AST REWRITE
    	            	// elements          : predicate_ident
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_EXIST predicate_ident
    	            	{
    	            	    // `Create(type, text)` makes a node with no source token behind it.
    	            	    // Its position comes only from the token boundaries set after
    	            	    // post-processing.
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_EXIST, "OP_EXIST"));
    	            	    adaptor.AddChild(root_0, stream_predicate_ident.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 2 :
    	            {
    	            	// Alternative 2 is the quoted-key counterpart of alternative 1, giving the
    	            	// list `[OP_EXIST, quoted]`. The lookahead token 77 is again left
    	            	// unconsumed.
    	            	PushFollow(Follow._quoted_in_predicate3258);
    	            	quoted5 = quoted();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_quoted.Add(quoted5.Tree);


    	            	// AST REWRITE
    	            	// elements          : quoted
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_EXIST quoted
    	            	{
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_EXIST, "OP_EXIST"));
    	            	    adaptor.AddChild(root_0, stream_quoted.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 3 :
    	            {
    	            	// Alternative 3 parses an operand, an operator and a second operand in
    	            	// source order. Both operands are queued on the same stream, left operand
    	            	// first.
    	            	PushFollow(Follow._predicate_primitive_in_predicate3293);
    	            	predicate_primitive6 = predicate_primitive();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_primitive.Add(predicate_primitive6.Tree);

    	            	PushFollow(Follow._binary_operator_in_predicate3295);
    	            	binary_operator7 = binary_operator();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_binary_operator.Add(binary_operator7.Tree);
    	            	PushFollow(Follow._predicate_primitive_in_predicate3297);
    	            	predicate_primitive8 = predicate_primitive();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_primitive.Add(predicate_primitive8.Tree);


    	            	// AST REWRITE
    	            	// elements          : binary_operator predicate_primitive
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	// The operator moves to the front and the operands follow in their queued
    	            	// order. For example, `a < b` becomes the list `[<, a, b]`.
    	            	root_0 = (object)adaptor.Nil();
    	            	// -> binary_operator ( predicate_primitive )+
    	            	{
    	            	    adaptor.AddChild(root_0, stream_binary_operator.NextTree());
    	            	    // The `+` in the rewrite needs at least one operand. Both operands
    	            	    // were queued just above whenever this code runs, so the stream holds
    	            	    // two.
    	            	    if ( !(stream_predicate_primitive.HasNext) ) {
    	            	        throw new RewriteEarlyExitException();
    	            	    }
    	            	    while ( stream_predicate_primitive.HasNext )
    	            	    {
    	            	        adaptor.AddChild(root_0, stream_predicate_primitive.NextTree());

    	            	    }
    	            	    // `Reset` rewinds the stream cursor after draining it.
    	            	    stream_predicate_primitive.Reset();

    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 4 :
    	            {
    	            	// Alternative 4 is a key, an `OP_MATCH` token and a right-hand side parsed
    	            	// by `rhs_match`.
    	            	PushFollow(Follow._predicate_ident_in_predicate3313);
    	            	predicate_ident10 = predicate_ident();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_ident.Add(predicate_ident10.Tree);
    	            	OP_MATCH9=(IToken)Match(input,OP_MATCH,Follow._OP_MATCH_in_predicate3315); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_OP_MATCH.Add(OP_MATCH9);

    	            	PushFollow(Follow._rhs_match_in_predicate3317);
    	            	rhs_match12 = rhs_match();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_rhs_match.Add(rhs_match12.Tree);


    	            	// AST REWRITE
    	            	// elements          : predicate_ident rhs_match OP_MATCH
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_MATCH predicate_ident rhs_match
    	            	{
    	            	    // `NextNode` builds a node from the queued `OP_MATCH` token. The
    	            	    // output order is therefore `[OP_MATCH, key, rhs]`, with the operator
    	            	    // ahead of its left operand.
    	            	    adaptor.AddChild(root_0, stream_OP_MATCH.NextNode());
    	            	    adaptor.AddChild(root_0, stream_predicate_ident.NextTree());
    	            	    adaptor.AddChild(root_0, stream_rhs_match.NextTree());

    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 5 :
    	            {
    	            	// Alternative 5 consumes the 114 prefix but does not copy it into the
    	            	// tree. An imaginary `OP_NOT_EXIST` node stands for it instead.
    	            	char_literal11=(IToken)Match(input,T__114,Follow._114_in_predicate3333); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_114.Add(char_literal11);

    	            	PushFollow(Follow._predicate_ident_in_predicate3335);
    	            	predicate_ident14 = predicate_ident();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_ident.Add(predicate_ident14.Tree);


    	            	// AST REWRITE
    	            	// elements          : predicate_ident
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_NOT_EXIST predicate_ident
    	            	{
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_NOT_EXIST, "OP_NOT_EXIST"));
    	            	    adaptor.AddChild(root_0, stream_predicate_ident.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 6 :
    	            {
    	            	// Alternative 6 reads the key and then the trailing 124. The 124 is
    	            	// dropped, and `OP_TRUTHY` leads the list.
    	            	PushFollow(Follow._predicate_ident_in_predicate3362);
    	            	predicate_ident16 = predicate_ident();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_predicate_ident.Add(predicate_ident16.Tree);
    	            	char_literal17=(IToken)Match(input,T__124,Follow._124_in_predicate3364); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_124.Add(char_literal17);



    	            	// AST REWRITE
    	            	// elements          : predicate_ident
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_TRUTHY predicate_ident
    	            	{
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_TRUTHY, "OP_TRUTHY"));
    	            	    adaptor.AddChild(root_0, stream_predicate_ident.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 7 :
    	            {
    	            	// Alternative 7 works like alternative 5, but with a quoted key: the 114
    	            	// prefix is consumed and replaced by `OP_NOT_EXIST`.
    	            	char_literal19=(IToken)Match(input,T__114,Follow._114_in_predicate3391); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_114.Add(char_literal19);

    	            	PushFollow(Follow._quoted_in_predicate3393);
    	            	quoted20 = quoted();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_quoted.Add(quoted20.Tree);


    	            	// AST REWRITE
    	            	// elements          : quoted
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_NOT_EXIST quoted
    	            	{
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_NOT_EXIST, "OP_NOT_EXIST"));
    	            	    adaptor.AddChild(root_0, stream_quoted.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 8 :
    	            {
    	            	// Alternative 8 works like alternative 6, but with a quoted key: the
    	            	// trailing 124 is consumed and `OP_TRUTHY` leads the list.
    	            	PushFollow(Follow._quoted_in_predicate3424);
    	            	quoted23 = quoted();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_quoted.Add(quoted23.Tree);
    	            	char_literal24=(IToken)Match(input,T__124,Follow._124_in_predicate3426); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_124.Add(char_literal24);



    	            	// AST REWRITE
    	            	// elements          : quoted
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> OP_TRUTHY quoted
    	            	{
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(OP_TRUTHY, "OP_TRUTHY"));
    	            	    adaptor.AddChild(root_0, stream_quoted.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;
    	        case 9 :
    	            {
    	            	// Alternative 9 matches `CSS_IDENT`, token 117, a quoted string and token
    	            	// 118 in that order. Only the identifier and the quoted string reach the
    	            	// tree.
    	            	CSS_IDENT21=(IToken)Match(input,CSS_IDENT,Follow._CSS_IDENT_in_predicate3459); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_CSS_IDENT.Add(CSS_IDENT21);

    	            	char_literal22=(IToken)Match(input,117,Follow._117_in_predicate3461); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_117.Add(char_literal22);

    	            	PushFollow(Follow._quoted_in_predicate3463);
    	            	quoted25 = quoted();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_quoted.Add(quoted25.Tree);
    	            	char_literal24=(IToken)Match(input,118,Follow._118_in_predicate3465); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_118.Add(char_literal24);



    	            	// AST REWRITE
    	            	// elements          : CSS_IDENT quoted
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> PREDICATE[CSS_IDENT] quoted
    	            	{
    	            	    // The `PREDICATE` node takes its text from the `CSS_IDENT` token, so
    	            	    // the name survives inside the operator node. For example, `foo` with
    	            	    // a quoted argument becomes `[PREDICATE "foo", quoted]`.
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(PREDICATE, CSS_IDENT21));
    	            	    adaptor.AddChild(root_0, stream_quoted.NextTree());
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;

    	    }
    	    retval.Stop = input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    		    // Every alternative here leaves two or three children under the nil root, so the
    		    // list is kept. When a caller adds a nil node as a child, its children are added
    		    // as siblings.
    		    retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		    adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
    		}

    	}

        catch (RecognitionException e)
    	{
    	    // Same recovery as in `lhs`: report the error, resynchronize, and return an error node
    	    // covering the tokens consumed so far.
    	    ReportError(e);
    	    Recover(input,e);
            retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);	

    	}
        finally 
    	{
        }
        // Returns with a null `Tree` and `state.failed` set when a backtracking attempt fails.
        return retval;
    }
    // $ANTLR end "predicate"

    // $ANTLR start "predicate_ident"
    [GrammarRule("predicate_ident")]
    private AstParserRuleReturnScope<object,IToken> predicate_ident()
    {
    	// Accepts a key as either a `CSS_IDENT`, delegated to the `cssident` rule whose tree is
    	// passed through unchanged, or an `OSM_TAG`, which becomes a `VALUE_KEYWORD` node. This
    	// differs from `lhs`, where a bare `CSS_IDENT` also becomes `VALUE_KEYWORD` directly.
    	AstParserRuleReturnScope<object,IToken> retval = new AstParserRuleReturnScope<object,IToken>();
    	retval.Start = input.LT(1);

    	object root_0 = null;

    	IToken OSM_TAG28 = null;
    	AstParserRuleReturnScope<object,IToken> cssident26 = null;

    	RewriteRuleTokenStream stream_OSM_TAG = new RewriteRuleTokenStream(adaptor,"token OSM_TAG");
    	try 
    	{
    	    int alt5 = 2;
    	    // A single peeked token decides, because the two alternatives start with different
    	    // token types.
    	    int LA5_0 = input.LA(1);

    	    if ( (LA5_0 == CSS_IDENT) )
    	    {
    	        alt5 = 1;
    	    }
    	    else if ( (LA5_0 == OSM_TAG) )
    	    {
    	        alt5 = 2;
    	    }
    	    else 
    	    {
    	        // With any other token there is no alternative. Backtracking callers get a silent
    	        // failure, and others get the exception handled in the catch block.
    	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	        NoViableAltException nvae_d5s0 =
    	            new NoViableAltException("", 16, 0, input, 1);

    	        throw nvae_d5s0;
    	    }
    	    switch (alt5) 
    	    {
    	        case 1 :
    	            // CSS_IDENT
    	            {
    	            	// The nil root just passes through the `cssident` tree, and
    	            	// post-processing collapses it when it has one child.
    	            	root_0 = (object)adaptor.Nil();

    	            	PushFollow(Follow._cssident_in_predicate_ident3494);
    	            	cssident26 = cssident();
    	            	PopFollow();
    	            	if (state.failed) return retval;
    	            	// The `cssident` tree is added only when not backtracking, so speculative
    	            	// passes build nothing here.
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, cssident26.Tree);

    	            }
    	            break;
    	        case 2 :
    	            // OSM_TAG
    	            {
    	            	// `Match` consumes the `OSM_TAG` token. A mismatch during backtracking
    	            	// sets `state.failed`, which is checked immediately.
    	            	OSM_TAG28=(IToken)Match(input,OSM_TAG,Follow._OSM_TAG_in_predicate_ident3501); if (state.failed) return retval; 
    	            	if ( state.backtracking == 0 ) stream_OSM_TAG.Add(OSM_TAG28);

    	            	// AST REWRITE
    	            	// elements          : OSM_TAG
    	            	// token labels      : 
    	            	// rule labels       : retval
    	            	// token list labels : 
    	            	// rule list labels  : 
    	            	// wildcard labels   : 
    	            	if ( state.backtracking == 0 ) {
    	            	retval.Tree = root_0;
    	            	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	root_0 = (object)adaptor.Nil();
    	            	// -> VALUE_KEYWORD[OSM_TAG]
    	            	{
    	            	    // The `OSM_TAG` token's text and position move into a `VALUE_KEYWORD`
    	            	    // node, matching how `lhs` treats the same token.
    	            	    adaptor.AddChild(root_0, (object)adaptor.Create(VALUE_KEYWORD, OSM_TAG28));
    	            	}

    	            	retval.Tree = root_0;}
    	            }
    	            break;

    	    }
    	    retval.Stop = input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    		    // Collapses the single-child nil root, so callers such as `predicate` receive one
    		    // node for the key.
    		    retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		    adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
    		}

    	}

        catch (RecognitionException e)
    	{
    	    ReportError(e);
    	    Recover(input,e);
            // On a syntax error the caller still gets a node, an error node covering the tokens
            // this rule consumed, so the enclosing rewrite has something to place as the key.
            retval.Tree = (object)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);	

    	}
        finally 
    	{
        }
        // `Tree` is null only when a backtracking attempt failed, in which case `state.failed` is
        // also set.
        return retval;
    }
    // $ANTLR end "predicate_ident"
}
